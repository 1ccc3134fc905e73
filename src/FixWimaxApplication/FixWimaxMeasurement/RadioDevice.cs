namespace Agilent.SA.FixWimaxMeasurement
{
    /// <summary>
    /// The device under test: base station, mobile station or both links.
    /// </summary>
    public enum RadioDevice
    {
        BTS,
        MS,
        BLU
    }
}
