using System.Collections.Generic;

/// <summary>
/// City names by country. MainMenu saves the country as "MyLocation", and
/// GameController.FillCityNamesArray puts that country's five names on the city signs.
/// </summary>
public static class MyLocation
{
    public static Dictionary<string, string[]> CountryAndCityNames = new Dictionary<string, string[]>
    {
        { "United States", new string[] { "New York", "Los Angeles", "Chicago", "Houston", "Phoenix" } }
    };
}
