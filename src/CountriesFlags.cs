using UnityEngine;

/// <summary>
/// Flag sprites by lowercased country name, from the Flags folder of the game's resources.
/// </summary>
public class CountriesFlags
{
    public static Sprite LoadFlag(string countryName)
    {
        return Resources.Load<Sprite>("Flags/" + countryName);
    }
}
