/*
 * Fills the game-over statistics panel. sceneManager passes the final level, play time, tap
 * results and spawn counts to updateInfo, which stores them and writes each into its UI Text with
 * a Spanish label. Play time is shown as minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class setStatistics : MonoBehaviour
{
    public GameObject topText;
    public GameObject tiempoEnJuegoTxt;
    public GameObject fallidosTxt;
    public GameObject aprovadosTxt;
    public GameObject perfectsTxt;
    public GameObject pxObtenidaTxt;
    public GameObject circulosSpaTxt;
    public GameObject cuadradosSpaTxt;
    public GameObject linesSpaTxt;
    public GameObject triangulosSpaTxt;

    /// <summary>
    /// Values from the last updateInfo call, read by setText.
    /// </summary>
    int nivelAlcanzado;
    float segundosAguantados;
    int acertados;
    int acertadosPerfectos;
    int fallados;
    int pxObtenida;
    int circulosSpameados;
    int cuadradosSpameados;
    int linesSpameados;
    int triangulos;
    string segundosAguantadosToAply = "00:00 unk";

    /// <summary>
    /// The panel text is refreshed only here. sceneManager passes 0 for the experience value.
    /// </summary>
    public void updateInfo(int level, float second, int _acertados, int _perfects, int _fallos, int _pxObtained, int _circlesSpameados, int _cuadradosSpameados, int _linesSpameadas, int _trianguSpame)
    {
        segundosAguantados = second;
        acertados = _acertados;
        acertadosPerfectos = _perfects;
        fallados = _fallos;
        pxObtenida = _pxObtained;
        circulosSpameados = _circlesSpameados;
        cuadradosSpameados = _cuadradosSpameados;
        linesSpameados = _linesSpameadas;
        triangulos = _trianguSpame;
        nivelAlcanzado = level;

        setText();
    }

    void setText()
    {
        topText.GetComponent<Text>().text = "Has llegado a la fase " + nivelAlcanzado +". Genial!";
        tiempoEnJuegoTxt.GetComponent<Text>().text = "Tiempo jugado: " + convertTime();
        fallidosTxt.GetComponent<Text>().text = "Fallidos: " + fallados;
        aprovadosTxt.GetComponent<Text>().text = "Aprobados: " + acertados;
        perfectsTxt.GetComponent<Text>().text = "Aprobados PERFECTOS: " + acertadosPerfectos;
        pxObtenidaTxt.GetComponent<Text>().text = "Experiencia obtenida: " + pxObtenida;
        circulosSpaTxt.GetComponent<Text>().text = "Circulos: " + circulosSpameados;
        cuadradosSpaTxt.GetComponent<Text>().text = "Cuadrados: " + cuadradosSpameados;
        linesSpaTxt.GetComponent<Text>().text = "Lines: " + linesSpameados;
        triangulosSpaTxt.GetComponent<Text>().text = "Triangulos: " + triangulos;
    }

    /// <summary>
    /// Formats segundosAguantados as mm:ss, flooring both parts, so 125.7 s gives 02:05. Minutes do
    /// not roll over into hours, so 3700 s gives 61:40.
    /// </summary>
    string convertTime()
    {
        string _minutos = Mathf.Floor(segundosAguantados / 60).ToString("00");
        string _segundos = Mathf.Floor(segundosAguantados % 60).ToString("00");

        return _minutos + ":" + _segundos;
    }
}
