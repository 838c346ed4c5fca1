/*
 * Runs the core loop of a timing game: a coroutine started in Start keeps spawning pairs of pooled
 * shapes or lines that move at opposite speeds, and each tap grades how close the nearest pair is.
 * Graded taps raise or lower a shared progress value. Update eases that value into a fill bar,
 * moves up a level when it reaches 100 and ends the game when it reaches 0. Each level change
 * calls setDificulty, which rewrites the speed, timing and type-weight fields the spawner reads on
 * its next cycle, and saves a checkpoint for listed levels. Update ignores input and progress
 * until startNewGame sets playing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;

public class sceneManager : MonoBehaviour
{
    [Header("Configuracion parametros")]
    public float minVel = 3.1f;
    public float maxVel = 7.8f;

    /// <summary>
    /// Percent chance that the spawner uses the short wait range. It is compared with an integer
    /// from 0 to 99, so 20 means draws 0 to 19, which is 20 percent.
    /// </summary>
    public int probabilidadescorto = 20;

    /// <summary>
    /// The delay between the first and second object of a pair is drawn between minTiempoDelayToGen
    /// and this value.
    /// </summary>
    public float maxTiempoDelayToGen = 1.5f;

    /// <summary>
    /// Wait range used by timeToWaitMachine when the short-wait chance hits.
    /// </summary>
    public float minTiempoToWaitShort = 0.25f;
    public float maxTiempoToWaitShort = 0.6f;

    /// <summary>
    /// Normal wait range between spawner cycles.
    /// </summary>
    public float minTiempoToWait = 1f;
    public float maxTiempoToWait = 2.6f;
    [Header("Tipos")]
    int[] modesListProb = new int[12];

    [Header("Colores")]
    public Color[] colores = new Color[5];

    public GameObject inGameCanvas;
    /// <summary>
    /// Each pool parent holds ready-made children. The create methods reuse the first inactive
    /// child instead of instantiating a new one.
    /// </summary>
    public GameObject parentPoolingCircles;
    public GameObject parentPoolingSquares;
    public GameObject parentPoolingTriangles;
    public GameObject parentPoolingLines;

    /// <summary>
    /// UI image tinted with flashInBg on a good tap and faded back to transparent by
    /// bgFlashEjecutor.
    /// </summary>
    public GameObject flashBgObject;
    public GameObject progressBar;

    public GameObject actualLevelText;
    public GameObject nextLevelText;

    public GameObject tutorialMessages;

    /// <summary>
    /// Levels that are saved through dataManager as the restart point when reached. Filled in
    /// Awake.
    /// </summary>
    int[] levelsWithCheckpoints;

    /// <summary>
    /// Lower bound of the pair delay. It stays 0 until setDificulty assigns it.
    /// </summary>
    public float minTiempoDelayToGen;

    /// <summary>
    /// Index of the last color used, so the next pair gets a different one. Because it starts at 0,
    /// the first pair never uses colores[0].
    /// </summary>
    int pasColor = 0;

    private int level = 1;

    public Color flashInBg;

    /// <summary>
    /// generar gates the spawner coroutine and playing gates input and progress in Update. Both are
    /// turned off together at game over.
    /// </summary>
    public bool generar = false;
    bool playing = false;

    /// <summary>
    /// Progress toward the next level, in percent. Reaching 100 moves up a level and resets it to
    /// neutralProgressBar; dropping to 0 ends the game.
    /// </summary>
    float progressToBar = 0f;
    float neutralProgressBar = 38f;

    /// <summary>
    /// Set when a tap is handled and cleared only on a frame with no space press and no touch, so a
    /// held finger counts as one tap.
    /// </summary>
    bool _tapped;

    soundManager soundManager;

    /// <summary>
    /// Per-game spawn counts, incremented by the create methods and reported at game over.
    /// </summary>
    int _contadorCirculosGenerados;
    int _contadorCuadradosGenerados;
    int _contadorLineasGeneradas;
    int _contadorTriangulosGenerados;

    /// <summary>
    /// Per-game tap results, reported at game over.
    /// </summary>
    int tapsOk = 0;
    int tapsPerfects = 0;
    int tapsFailed = 0;

    /// <summary>
    /// Seconds of play, added up in Update only while playing.
    /// </summary>
    float tiempoJugando;
    InterstitialAd interstitial;
    /// <summary>
    /// The running fade coroutine, kept so a new good tap can stop it before starting another.
    /// </summary>
    IEnumerator _bgFlashActual;

    private void Awake()
    {
        // vSync is turned off so that the 60 fps target below is what paces frames.
        QualitySettings.vSyncCount = 0;  
        Application.targetFrameRate = 60;

        // This must be set before setDificulty runs, because setDificulty calls
        // CheckIfLevelHaveCheckPoint.
        levelsWithCheckpoints = new int[] {5,8,11,13,16,20,24,26,31,34,38,42,46 };
    }

    void Start()
    {
        
        // Cached once here because tap and updateProgressBar call it repeatedly.
        soundManager = FindObjectOfType<soundManager>();
        // The spawner loop runs for the object's whole lifetime and only spawns while generar is
        // true, so starting and ending games just toggle that flag.
        StartCoroutine(machine());
        // The first ad is loaded at startup so one may be ready by the first game over.
        RequestInterstitial();
    }

    /// <summary>
    /// Resets all per-game counters and progress, then starts play. The starting level is read from
    /// dataManager.getLevelCheckpoint() on the next line, whatever value is passed in. A level 1
    /// start puts the bar at 80, so one perfect tap (+20) moves up a level at once; any other start
    /// begins at 38.
    /// </summary>
    public void startNewGame(int levelToStart = 1)
    {
        print("Start new game f");
        levelToStart = dataManager.getLevelCheckpoint();
        playing = true;
        generar = true;

        _contadorCirculosGenerados = 0;
        _contadorCuadradosGenerados = 0;
        _contadorLineasGeneradas = 0;
        _contadorTriangulosGenerados = 0;

        tapsOk = 0;
        tapsPerfects = 0;
        tapsFailed = 0;
        tiempoJugando = 0;

        level = levelToStart;
        progressToBar = (levelToStart == 1) ? 80f : neutralProgressBar;

        // Applies the starting level's spawn settings and saves its checkpoint if the level is
        // listed.
        setDificulty();

        //mostrar tutorial
        if(dataManager.getPartidasJugadas() <= 2 && levelToStart == 1)
        {
            StartCoroutine(showTutorial());
        }
    }

    public int getActualLevel()
    {
        return level;
    }

    void Update()
    {
        if (playing)
        {
            keyFunctions();
            // Runs before the tap check below, so a tap's change to progress shows in the bar on
            // the next frame.
            updateProgressBar();

            tiempoJugando += Time.deltaTime;
            // GetKeyDown is true for only one frame, but touchCount stays above zero while a
            // finger rests, so _tapped stops a held touch from firing every frame.
            if (Input.GetKeyDown(KeyCode.Space) || Input.touchCount > 0)
            {
                if (!_tapped)
                {
                    tap();
                }
            }
            else
            {
                _tapped = false;
            }

            // Setting progress to 100 forces a level up on the next updateProgressBar call.
            if (Input.GetKeyDown(KeyCode.P))
            {
                progressToBar = 100f;
            }
        }
    }

    /// <summary>
    /// Grades one tap against the live pairs. Shapes tagged entidad are measured by the gap between
    /// their x scale and their pareja's; lines tagged linesEntidad by the distance between their
    /// positions. In each group the smallest gap decides the grade, so one tap can score a shape
    /// and a line at once. A gap at or above a group's outer limit changes nothing, so tapping with
    /// nothing close costs no progress.
    /// </summary>
    void tap()
    {
        print("TAP");
         
        _tapped = true;

        soundManager.playSound("tap");

        GameObject[] _entidadesEvaluar = GameObject.FindGameObjectsWithTag("entidad");

        GameObject _objMasCercano = null;
        entidad c_entidad = null;

        // Large starting value so any real gap replaces it. If nothing qualifies, it stays above
        // every threshold and no grade is given.
        float _distanciaMasCercano = 99999f;

        for (int i = 0; i < _entidadesEvaluar.Length; i++)
        {
            GameObject _objEvaluar = _entidadesEvaluar[i];
            c_entidad = _objEvaluar.GetComponent<entidad>(); 

            // Entities without a pareja, or already marked fallido or acertado, are never
            // candidates.
            if (c_entidad.pareja != null && !c_entidad.fallido && !c_entidad.acertado)
            {
                float _distancia = Mathf.Abs(_objEvaluar.transform.localScale.x - c_entidad.pareja.transform.localScale.x);

                if (_distancia < _distanciaMasCercano)
                {
                    _objMasCercano = _objEvaluar;
                    _distanciaMasCercano = _distancia;
                }
            }
            
        }

        if (_entidadesEvaluar.Length > 0)
        {
            if (_objMasCercano != null && _objMasCercano.GetComponent<entidad>() != null)
            {
                c_entidad = _objMasCercano.GetComponent<entidad>(); 
            }


            // Shape thresholds on the scale gap: below 0.007 is perfect (+20), below 0.04 is good
            // (+10), below 0.1 is a miss (-15). For example, a gap of 0.02 gives a good tap and
            // 0.06 gives a miss.
            if (_distanciaMasCercano < 0.1f)
            {
                if (_distanciaMasCercano < 0.007f)
                {
                    print("PERFECTO!");
                    tapOk(1);
                    c_entidad.tapped(true);
                }
                else if (_distanciaMasCercano < 0.04f)
                {
                    print("bien!");
                    c_entidad.tapped(true);
                    tapOk(0);
                }
                else
                {
                    c_entidad.tapped(false);
                    print("Fallado");
                    tapFailed();
                }

            }
        }


        GameObject[] _linesEntidadesEvaluar = GameObject.FindGameObjectsWithTag("linesEntidad");

        // Reset so the line search starts fresh and cannot reuse the shape result.
        _objMasCercano = null;
        c_entidad = null;

        _distanciaMasCercano = 99999f;

        if (_linesEntidadesEvaluar.Length > 0)
        {
            for (int i = 0; i < _linesEntidadesEvaluar.Length; i++)
            {
                GameObject _objEvaluar = _linesEntidadesEvaluar[i];
                linesEntidad _c_lineEntidad = _objEvaluar.GetComponent<linesEntidad>(); 

                if (_c_lineEntidad.pareja != null && !_c_lineEntidad.fallido && !_c_lineEntidad.acertado)
                {
                    // Lines are compared by 2D world position rather than scale, which is why
                    // their thresholds below are wider.
                    float _distancia = Vector2.Distance(_objEvaluar.transform.position, _c_lineEntidad.pareja.transform.position);

                    if (_distancia < _distanciaMasCercano)
                    {
                        _objMasCercano = _objEvaluar;
                        _distanciaMasCercano = _distancia;
                    }
                }

            }

            linesEntidad c_linesEntidad = null;
            if (_objMasCercano != null && _objMasCercano.GetComponent<linesEntidad>() != null)
            {
                c_linesEntidad = _objMasCercano.GetComponent<linesEntidad>(); 
            }

            // Line thresholds: below 0.07 is perfect, below 0.109 is good, below 0.2 is a miss,
            // and 0.2 or more is ignored.
            if (_distanciaMasCercano < 0.2f)
            {
                if (_distanciaMasCercano < 0.07f)
                {
                    print("PERFECTO!");
                    tapOk(1);
                    c_linesEntidad.tapped(true);
                }
                else if (_distanciaMasCercano < 0.109f)
                {
                    print("bien!");
                    c_linesEntidad.tapped(true);
                    tapOk(0);
                }
                else
                {
                    c_linesEntidad.tapped(false);
                    print("Fallado");
                    tapFailed();
                }

            }
        }




    }

    /// <summary>
    /// Called every frame while playing. Eases the bar's fill toward progressToBar/100 by a factor
    /// of 3*deltaTime per frame, refreshes the two level labels, then checks both end points of
    /// progress.
    /// </summary>
    void updateProgressBar()
    {
        progressBar.GetComponent<Image>().fillAmount = Mathf.Lerp(progressBar.GetComponent<Image>().fillAmount,progressToBar/100f, 3f* Time.deltaTime);
        actualLevelText.GetComponent<Text>().text = level +string.Empty;
        nextLevelText.GetComponent<Text>().text = (level+1) + string.Empty;

        // The sound manager receives the displayed fill, not the target value.
        soundManager.progresoNivel = progressBar.GetComponent<Image>().fillAmount;

        // Level up. Progress restarts at 38, so 62 points are needed for the next level, for
        // example three perfect taps (+60) and one good tap (+10).
        if(progressToBar >= 100f)
        {
            progressToBar = neutralProgressBar;
            level+=1;
            FindObjectOfType<LevelCountcontainer>().Shown();

            inGameCanvas.GetComponent<Animation>().Play("levelUPtxt");

            soundManager.playSound("levelUp");
            setDificulty();
        }

        // Game over. Starting from 38, three misses in a row (38, 23, 8, -7) reach this branch.
        if (progressToBar <= 0f)
        {
            playing = false;
            generar = false;

            FindObjectOfType<menuManager>().endGame();
            FindObjectOfType<setStatistics>().updateInfo(level,tiempoJugando, tapsOk, tapsPerfects, tapsFailed, 0, _contadorCirculosGenerados, _contadorCuadradosGenerados, _contadorLineasGeneradas, _contadorTriangulosGenerados);
            // The fill is zeroed directly so the bar does not ease down after play stops.
            progressBar.GetComponent<Image>().fillAmount = 0f;

            // Games that end on level 1 are not counted toward the played-games total that gates
            // the tutorial.
            if(level > 1)
            dataManager.addPartidasJugadas();

            // Marking every shape and line fallido stops any still on screen from being graded by
            // tap.
            entidad[] _entidasReset = FindObjectsOfType<entidad>();
            linesEntidad[] _entidadesLineasRst= FindObjectsOfType<linesEntidad>();

            for (int i = 0; i < _entidasReset.Length; i++)
            {
                _entidasReset[i].fallido = true;
            }

            for (int i = 0; i < _entidadesLineasRst.Length; i++)
            {
                _entidadesLineasRst[i].fallido = true;
            }

            //mostrar anun

            int _randPA = UnityEngine.Random.Range(0, 100);

            // Range(0, 100) returns 0 to 99, so draws 61 to 99 show an ad, a 39 percent chance.
            if (_randPA > 60)
            {
                ShowAdd();
            }
           
        }
    }

    /// <summary>
    /// Returns the wait before the next spawner cycle. An integer draw from 0 to 99 is compared
    /// with probabilidadescorto; at 25, for example, draws 0 to 24 use the short range.
    /// </summary>
    float timeToWaitMachine()
    {
        float _randInt = UnityEngine.Random.Range(0,100);

        if(_randInt < probabilidadescorto)
        {
           return UnityEngine.Random.Range(minTiempoToWaitShort, maxTiempoToWaitShort);
        }
        return UnityEngine.Random.Range(minTiempoToWait,maxTiempoToWait);
    }

    void keyFunctions()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {

        }

        if (Input.GetKeyDown(KeyCode.S))
        {

        }
    }

    #region Funciones para crear

    /// <summary>
    /// Activates the first inactive circle in the pool, starts it at the given speed, tints it and
    /// counts it. Returns null when every child is already active.
    /// </summary>
    public GameObject createCircle(float speedToAply, Color colorToAply)
    {
        int _childCount = parentPoolingCircles.transform.childCount;

        for (int i = 0; i < _childCount; i++)
        {
            GameObject _child = parentPoolingCircles.transform.GetChild(i).gameObject;

            if(!_child.active)
            {
                _child.SetActive(true);
                _child.GetComponent<entidad>().spawn(speedToAply);

                _child.GetComponent<SpriteRenderer>().color = colorToAply;

                _contadorCirculosGenerados++;

                return _child;
            }

        }
        return null;
    }

    /// <summary>
    /// Works like createCircle for the square pool, and also calls Square.spawn after
    /// entidad.spawn.
    /// </summary>
    public GameObject createSquare(float speedToAply, Color colorToAply)
    {
        int _childCount = parentPoolingSquares.transform.childCount;

        for (int i = 0; i < _childCount; i++)
        {
            GameObject _child = parentPoolingSquares.transform.GetChild(i).gameObject;

            if (!_child.active)
            {
                _child.SetActive(true);
                _child.GetComponent<entidad>().spawn(speedToAply);

                _child.GetComponent<Square>().spawn();

                _child.GetComponent<SpriteRenderer>().color = colorToAply;

                _contadorCuadradosGenerados++;

                return _child;
            }

        }
        return null;
    }

    /// <summary>
    /// Triangles carry the Square component too and get the same two spawn calls as squares.
    /// </summary>
    public GameObject createTriangle(float speedToAply, Color colorToAply)
    {
        int _childCount = parentPoolingTriangles.transform.childCount;

        for (int i = 0; i < _childCount; i++)
        {
            GameObject _child = parentPoolingTriangles.transform.GetChild(i).gameObject;

            if (!_child.active)
            {
                _child.SetActive(true);
                _child.GetComponent<entidad>().spawn(speedToAply);

                _child.GetComponent<Square>().spawn();

                _child.GetComponent<SpriteRenderer>().color = colorToAply;

                _contadorTriangulosGenerados++;

                return _child;
            }

        }
        return null;
    }

    /// <summary>
    /// Activates a pooled line, starts it with the given speed and mode, then places it by mode and
    /// direction. Mode 0 goes at x 0 with y between -8 and -5.5 for positive speed, or y 7, 8 or 9
    /// (integer draw) otherwise. Mode 1 goes at y 0 with x -3 for positive speed, or x 6 otherwise.
    /// Any other mode keeps the child's previous position.
    /// </summary>
    public GameObject createLine(float speedToAply, Color colorToAply, int modeLine)
    {
        int _childCount = parentPoolingLines.transform.childCount;

        for (int i = 0; i < _childCount; i++)
        {
            GameObject _child = parentPoolingLines.transform.GetChild(i).gameObject;

            if (!_child.active)
            {
                _child.SetActive(true);
                _child.GetComponent<linesEntidad>().spawn(speedToAply, modeLine);
                _child.GetComponent<SpriteRenderer>().color = colorToAply;

                if(modeLine == 0)
                {
                    //es vertical
                    if (speedToAply > 0f)
                    {
                        _child.transform.position = new Vector2(0, UnityEngine.Random.Range(-5.5f, -8f));
                    }
                    else
                    {
                        _child.transform.position = new Vector2(0, UnityEngine.Random.Range(7, 10));
                    }
                }
                if(modeLine == 1)
                {
                    //es Horizoantal
                    if (speedToAply > 0f)
                    {
                        _child.transform.position = new Vector2(-3f, 0);
                    }
                    else
                    {
                        _child.transform.position = new Vector2(6, 0);
                    }
                }

                _contadorLineasGeneradas++;

                return _child;
            }

        }
        return null;
    }

    #region accion tap

    /// <summary>
    /// Rewards a hit: tapLevel 1 adds 20 and counts a perfect, tapLevel 0 adds 10 and counts a
    /// good, and any other value only flashes. Each call stops the running fade first, so two
    /// coroutines never lerp the same color, then restarts the flash from full flashInBg.
    /// </summary>
    public void tapOk(int tapLevel = 0)
    {
        //reverse the effect of bg in return to original colo
        if (_bgFlashActual != null)
            StopCoroutine(_bgFlashActual);
        _bgFlashActual = bgFlashEjecutor();

        flashBgObject.GetComponent<Image>().color = flashInBg;
        StartCoroutine(_bgFlashActual);

        if (tapLevel == 0)
        {
            progressToBar += 10f;
            tapsOk++;
        }

        if (tapLevel == 1)
        {
            progressToBar += 20f;
            tapsPerfects++;
        }
    }

    /// <summary>
    /// Each miss subtracts 15. The game-over check happens later, in updateProgressBar.
    /// </summary>
    public void tapFailed()
    {
        progressToBar -= 15f;
        tapsFailed++;
    }
    #endregion
    #endregion

    #region Corutinas

    /// <summary>
    /// Fades the flash image toward transparent, lerping by 3*deltaTime every 0.03 s. Once alpha is
    /// at or below 0.07 it snaps to fully clear. The color is read again on each pass, so the fade
    /// always continues from the image's current color.
    /// </summary>
    IEnumerator bgFlashEjecutor()
    {
        Color _colorActualLoop = flashBgObject.GetComponent<Image>().color;

        while (_colorActualLoop.a > 0.07f)
        {
            _colorActualLoop = flashBgObject.GetComponent<Image>().color;

            flashBgObject.GetComponent<Image>().color = Color.Lerp(_colorActualLoop, new Color(0, 0, 0, 0),3f*Time.deltaTime);
            yield return new WaitForSeconds(0.03f);
        }
        flashBgObject.GetComponent<Image>().color = new Color(0, 0, 0, 0);
    }

    /// <summary>
    /// Spawns one pair. Picks a color that differs from the last one, a type from modesListProb and
    /// a speed in [minVel, maxVel]. The first object moves at -vel; after a random delay the second
    /// moves the other way and becomes the first's pareja, which makes the first gradable by tap.
    /// Circles and squares give the second object 0.54 of the speed, so vel 5 yields -5 and 2.7;
    /// lines and triangles use the full vel.
    /// </summary>
    IEnumerator colaGenerar(float seg)
    {
        int randonGetType = UnityEngine.Random.Range(0, 100);
        int typeToGen = 0;

        float vel = 5f;


        int randonIntColor;
        // Redraws until the index differs from the previous pair's.
        do
        {
            randonIntColor = UnityEngine.Random.Range(0, colores.Length);
        }
        while (randonIntColor == pasColor);

        pasColor = randonIntColor;
        Color col = colores[randonIntColor];

        int randToGen = UnityEngine.Random.Range(0,modesListProb.Length);
        typeToGen = modesListProb[randToGen];

        // Drawn once per pair, so both objects share this magnitude.
        vel = UnityEngine.Random.Range(minVel, maxVel);

        switch (typeToGen)
        {
            case 0:
                GameObject _cirlePrimario = createCircle((-vel),col);
                yield return new WaitForSeconds(UnityEngine.Random.Range(minTiempoDelayToGen,maxTiempoDelayToGen));

                GameObject _circleSecundario = createCircle((vel*0.54f), col);
                _cirlePrimario.GetComponent<entidad>().pareja = _circleSecundario;
                break;
            case 1:
                GameObject _squarePrimario = createSquare((-vel), col);
                yield return new WaitForSeconds(UnityEngine.Random.Range(minTiempoDelayToGen, maxTiempoDelayToGen));

                GameObject _squareSecundario = createSquare((vel*0.54f), col);
                _squarePrimario.GetComponent<entidad>().pareja = _squareSecundario;
                break;
            
            case 2:
                // Lines get vertical mode 0 with a 3/5 chance and horizontal mode 1 with a 2/5
                // chance.
                int[] _probability = new int[5];
                _probability[0] = 0;
                _probability[1] = 0;
                _probability[2] = 0;
                _probability[3] = 1;
                _probability[4] = 1;

                int _modeToSet = _probability[UnityEngine.Random.Range(0, _probability.Length)];

                GameObject _linePrimario = createLine((-vel), col, _modeToSet);
                yield return new WaitForSeconds(UnityEngine.Random.Range(minTiempoDelayToGen, maxTiempoDelayToGen));

                GameObject _lineSecundario = createLine((vel), col,_modeToSet);
                _linePrimario.GetComponent<linesEntidad>().pareja = _lineSecundario;
                break;
            case 3:
                GameObject _trianglePrimario =createTriangle((-vel), col);
                yield return new WaitForSeconds(UnityEngine.Random.Range(minTiempoDelayToGen, maxTiempoDelayToGen));

                GameObject _triangleSecundario = createTriangle((vel), col);
                _trianglePrimario.GetComponent<entidad>().pareja = _triangleSecundario;
                break;
        }

    }

    /// <summary>
    /// Never ends. Each cycle waits a fresh random time, then starts a pair in its own coroutine if
    /// generar is set, so pairs can overlap when the pair delay is longer than the wait.
    /// </summary>
    IEnumerator machine()
    {
        while (true)
        {
            yield return new WaitForSeconds(timeToWaitMachine());

            if (generar)
            {
                StartCoroutine(colaGenerar(timeToWaitMachine()));
            }
        }
    }

    /// <summary>
    /// Pops in the first three children of tutorialMessages at 1.6, 3.6 and 5.6 seconds after
    /// start, then plays their out animations at 9.6, 10.6 and 11.6 seconds.
    /// </summary>
    IEnumerator showTutorial()
    {

        Debug.Log("tutorial");
        yield return new WaitForSeconds(1.6f);
        tutorialMessages.transform.GetChild(0).gameObject.SetActive(true);
        tutorialMessages.transform.GetChild(0).GetComponent<Animation>().Play("popUpIn");

        yield return new WaitForSeconds(2f);

        tutorialMessages.transform.GetChild(1).gameObject.SetActive(true);
        tutorialMessages.transform.GetChild(1).GetComponent<Animation>().Play("popUpIn");

        yield return new WaitForSeconds(2f);

        tutorialMessages.transform.GetChild(2).gameObject.SetActive(true);
        tutorialMessages.transform.GetChild(2).GetComponent<Animation>().Play("popUpIn");

        yield return new WaitForSeconds(4f);

        tutorialMessages.transform.GetChild(0).GetComponent<Animation>().Play("popUpOut");
        yield return new WaitForSeconds(1f);
        tutorialMessages.transform.GetChild(1).GetComponent<Animation>().Play("popUpOut");
        yield return new WaitForSeconds(1f);

        tutorialMessages.transform.GetChild(2).GetComponent<Animation>().Play("popUpOut");
    }
    #endregion

    /// <summary>
    /// Linear scan of levelsWithCheckpoints; for example, 8 returns true and 9 returns false.
    /// </summary>
    public bool CheckIfLevelHaveCheckPoint(int l)
    {
        for (int i = 0; i < levelsWithCheckpoints.Length; i++)
        {
            if(levelsWithCheckpoints[i] == l)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Creates a new interstitial and starts loading it. ShowAdd calls this again after each
    /// display so a fresh ad loads for the next game over.
    /// </summary>
    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_AD_UNIT_ID";
        this.interstitial = new InterstitialAd(adUnitId);

        AdRequest request = new AdRequest.Builder().Build();

        this.interstitial.LoadAd(request);
    }

    /// <summary>
    /// Shows the ad only once it has finished loading. Otherwise nothing happens and the same ad
    /// keeps loading.
    /// </summary>
    private void ShowAdd()
    {
        if (this.interstitial.IsLoaded()) {
                this.interstitial.Show();

            RequestInterstitial();
        }
    }

    /// <summary>
    /// Saves the level as a checkpoint if it is listed, then loads that level's spawn settings.
    /// Only levels 1 to 20 have a case, so above 20 the previous settings stay. Any field or
    /// modesListProb slot a case does not set keeps its prior value; from level 3 on, for example,
    /// the short wait range is whatever was last set.
    /// </summary>
    void setDificulty()
    {
        if(CheckIfLevelHaveCheckPoint(level))
            dataManager.setLevelCheckpoint(level);

        switch (level) // largo 12
        {   
            // Level 1: circles only, fixed speed 2, never a short wait, and 3 to 5 s between
            // pairs.
            case 1:
                for (int i = 0; i < 12; i++)
                {
                        modesListProb[i] = 0;
                }

                minVel = 2f;
                maxVel = 2f;
                probabilidadescorto = 0;
                minTiempoDelayToGen = 0.32f;
                maxTiempoDelayToGen = 2f;

                minTiempoToWait = 3f;
                maxTiempoToWait = 5f;

                minTiempoToWaitShort = 0.2f;
                maxTiempoToWaitShort = 0.7f;

                break;
            case 2:

                for (int i = 0; i < 12; i++)
                {
                    modesListProb[i] = 0;
                }

                minVel = 2f;
                maxVel =  9f;
                probabilidadescorto = 0;
                minTiempoToWait = 2f;
                maxTiempoToWait = 3.4f;

                minTiempoDelayToGen = 1.5f;
                maxTiempoDelayToGen = 2.8f;

                minTiempoToWaitShort = 0.2f;
                maxTiempoToWaitShort = 1f;
                break;
            // Weights are 7 circles and 5 squares out of 12.
            case 3:
                for (int i = 0; i < 7; i++)
                {
                    modesListProb[i] = 0;
                }

                for (int i = 7; i < 12; i++)
                {
                    modesListProb[i] = 1;
                }

                minVel = 3f;
                maxVel = 6f;

                probabilidadescorto = 23;

                minTiempoDelayToGen = 1.5f;
                maxTiempoDelayToGen = 2.8f;

                minTiempoToWait = 1.9f;
                maxTiempoToWait = 4f;

                break;
            // Weights are 7 circles, 3 squares and 2 lines out of 12.
            case 4:

                for (int i = 0; i < 7; i++)
                {
                    modesListProb[i] = 0;
                }

                for (int i = 7; i < 10; i++)
                {
                    modesListProb[i] = 1;
                }

                modesListProb[10] = 2;
                modesListProb[11] = 2;

                minVel = 3f;
                maxVel = 6f;

                probabilidadescorto = 25;

                minTiempoDelayToGen = 1f;
                maxTiempoDelayToGen = 2.8f;

                minTiempoToWait = 1.9f;
                maxTiempoToWait = 4f;
                break;
            case 5:

                for (int i = 0; i < 12; i++)
                {
                    modesListProb[i] = 1;
                }


                minVel = 3f;
                maxVel = 6f;

                probabilidadescorto = 26;

                minTiempoDelayToGen = 1f;
                maxTiempoDelayToGen = 2.8f;

                minTiempoToWait = 1.9f;
                maxTiempoToWait = 3f;
                break;
            // Weights are 5 circles, 4 squares and 3 lines out of 12.
            case 6:
                for (int i = 0; i < 5; i++)
                {
                    modesListProb[i] = 0;
                }

                for (int i = 5; i < 9; i++)
                {
                    modesListProb[i] = 1;
                }

                
                    modesListProb[9] = 2;
                    modesListProb[10] = 2;
                    modesListProb[11] = 2;

                    minVel = 3f;
                maxVel = 9f;

                probabilidadescorto = 34;

                minTiempoDelayToGen = 1.5f;
                maxTiempoDelayToGen = 2.8f;

                minTiempoToWait = 1.9f;
                maxTiempoToWait = 4f;
                break;
            case 7:
                for (int i = 0; i < 4; i++)
                {
                    modesListProb[i] = 0;
                }

                for (int i = 4; i < 9; i++)
                {
                    modesListProb[i] = 1;
                }
                    modesListProb[9] = 2;
                    modesListProb[10] = 2;
                    modesListProb[11] = 1;

                    minVel = 5f;
                maxVel = 8f;

                probabilidadescorto = 35;

                minTiempoDelayToGen = 0f;
                maxTiempoDelayToGen = 1.7f;

                minTiempoToWait = 1f;
                maxTiempoToWait = 3f;
                break;
            case 8:
                for (int i = 0; i < 4; i++)
                {
                    modesListProb[i] = 0;
                }

                for (int i = 4; i < 9; i++)
                {
                    modesListProb[i] = 1;
                }
                    modesListProb[9] = 2;
                    modesListProb[10] = 1;
                    modesListProb[11] = 2;

                    minVel = 5f;
                maxVel = 7f;

                probabilidadescorto = 60;

                minTiempoDelayToGen = 0f;
                maxTiempoDelayToGen = 2.6f;

                minTiempoToWait = 0.8f;
                maxTiempoToWait = 2f;
                break;
            case 9:
                for (int i = 0; i < 4; i++)
                {
                    modesListProb[i] = 0;
                }

                for (int i = 4; i < 9; i++)
                {
                    modesListProb[i] = 1;
                }
                    modesListProb[9] = 1;
                    modesListProb[10] = 2;
                    modesListProb[11] = 2;

                    minVel = 9f;
                maxVel = 9.1f;

                probabilidadescorto = 0;

                minTiempoDelayToGen = 1.5f;
                maxTiempoDelayToGen = 2.8f;

                minTiempoToWait = 1f;
                maxTiempoToWait = 1.1f;
                break;
            // Triangles (code 3) first appear here, in 6 of 12 slots, with squares in the rest.
            case 10:
                for (int i = 0; i < 4; i++)
                {
                    modesListProb[i] = 3;
                }

                for (int i = 4; i < 9; i++)
                {
                    modesListProb[i] = 1;
                }
                    modesListProb[9] = 1;
                    modesListProb[10] = 3;
                    modesListProb[11] = 3;

                    minVel = 9f;
                maxVel = 9.1f;

                probabilidadescorto = 0;

                minTiempoDelayToGen = 1.5f;
                maxTiempoDelayToGen = 2.8f;

                minTiempoToWait = 1f;
                maxTiempoToWait = 1.1f;
                break;
            // Slots 9 to 11 are not assigned and keep their prior contents; after level 10 those
            // are 1, 3 and 3.
            case 11:
                for (int i = 0; i < 4; i++)
                {
                    modesListProb[i] = 3;
                }

                for (int i = 4; i < 9; i++)
                {
                    modesListProb[i] = 1;
                }

                    minVel = 3f;
                    maxVel = 9.1f;

                    probabilidadescorto = 0;

                minTiempoDelayToGen = 1.5f;
                maxTiempoDelayToGen = 2.8f;

                minTiempoToWait = 1f;
                maxTiempoToWait = 1.1f;
                break;
            // Weights are 3 triangles and 9 circles, and half of all cycles use the short wait
            // range.
            case 12:
                for (int i = 0; i < 3; i++)
                {
                    modesListProb[i] = 3;
                }

                for (int i = 3; i < 12; i++)
                {
                    modesListProb[i] = 0;
                }

                minVel = 6f;
                maxVel = 16f;

                probabilidadescorto = 50;

                minTiempoDelayToGen = 1.4f;
                maxTiempoDelayToGen = 2.7f;

                minTiempoToWait = 0.2f;
                maxTiempoToWait = 3.75f;
                break;
            case 13:
                for (int i = 0; i < 3; i++)
                {
                    modesListProb[i] = 1;
                }

                for (int i = 3; i < 12; i++)
                {
                    modesListProb[i] = 0;
                }

                minVel = 6f;
                maxVel = 16f;

                probabilidadescorto = 50;

                minTiempoDelayToGen = 1.5f;
                maxTiempoDelayToGen = 1.7f;

                minTiempoToWait = 0.4f;
                maxTiempoToWait = 5f;
                break;
            // Weights are 3 lines and 9 triangles, with speeds from 11 to 17.
            case 14:
                for (int i = 0; i < 3; i++)
                {
                    modesListProb[i] = 2;
                }

                for (int i = 3; i < 12; i++)
                {
                    modesListProb[i] = 3;
                }

                minVel = 11f;
                maxVel = 17f;

                probabilidadescorto = 0;

                minTiempoDelayToGen = 0.6f;
                maxTiempoDelayToGen = 0.85f;

                minTiempoToWait = 2f;
                maxTiempoToWait = 3.5f;
                break;
            // Levels 15 to 20 spawn only triangles and differ only in speed and timing.
            case 15:
                for (int i = 0; i < 12; i++)
                {
                    modesListProb[i] = 3;
                }

                minVel = 2f;
                maxVel = 12f;

                probabilidadescorto = 50;

                minTiempoDelayToGen = 1.5f;
                maxTiempoDelayToGen = 1.7f;

                minTiempoToWait = 0.1f;
                maxTiempoToWait = 0.71f;
                break;
            case 16:
                for (int i = 0; i < 12; i++)
                {
                    modesListProb[i] = 3;
                }

                minVel = 4.2f;
                maxVel = 12f;

                probabilidadescorto = 50;

                minTiempoDelayToGen = 1f;
                maxTiempoDelayToGen = 1.7f;

                minTiempoToWait = 0.06f;
                maxTiempoToWait = 0.71f;
                break;
            case 17:
                for (int i = 0; i < 12; i++)
                {
                    modesListProb[i] = 3;
                }

                minVel = 6f;
                maxVel = 16f;

                probabilidadescorto = 50;

                minTiempoDelayToGen = 0.5f;
                maxTiempoDelayToGen = 1.5f;

                minTiempoToWait = 0.1f;
                maxTiempoToWait = 0.71f;
                break;

            case 18:
                for (int i = 0; i < 12; i++)
                {
                    modesListProb[i] = 3;
                }

                minVel = 6f;
                maxVel = 19f;

                probabilidadescorto = 50;

                minTiempoDelayToGen = 0.5f;
                maxTiempoDelayToGen = 2.7f;

                minTiempoToWait = 0.1f;
                maxTiempoToWait = 1.71f;
                break;
            case 19:
                for (int i = 0; i < 12; i++)
                {
                    modesListProb[i] = 3;
                }

                minVel = 6f;
                maxVel = 16f;

                probabilidadescorto = 10;

                minTiempoDelayToGen = 0.32f;
                maxTiempoDelayToGen = 1.3f;

                minTiempoToWait = 0.1f;
                maxTiempoToWait = 0.71f;
                break;
            case 20:
                for (int i = 0; i < 12; i++)
                {
                    modesListProb[i] = 3;
                }

                minVel = 6f;
                maxVel = 16f;

                probabilidadescorto = 50;

                minTiempoDelayToGen = 1.5f;
                maxTiempoDelayToGen = 1.7f;

                minTiempoToWait = 0f;
                maxTiempoToWait = 6f;
                break;
        }
    }
}
