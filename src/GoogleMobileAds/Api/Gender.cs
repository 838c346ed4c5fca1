/*
 * Enumerates gender values, with Unknown as the zero default.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents a gender value.
    /// </summary>
    public enum Gender
    {
      Unknown = 0,
      Male = 1,
      Female = 2
    }
}
