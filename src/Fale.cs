using UnityEngine;

/// <summary>
/// Podstawowy obiekt dla uruchomieniawave.
/// Zawiera rw, czyli listę robwave.
/// </summary>
[System.Serializable]
public class Fale 
{
    /// <summary>
    /// Spawners started together as one wave; an element may be null.
    /// </summary>
    public RobWave[] rw;
}
