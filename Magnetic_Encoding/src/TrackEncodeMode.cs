namespace Garderio.Workbench
{
    /// <summary>
    /// The encode mode of a track, numbered as the items of the mode combos (and as MagJob's mag types).
    /// </summary>
    public enum TrackEncodeMode
    {
        eNONE = 0,
        eISO = 1,
        eRAW = 2,
        eJIS_II = 3
    }
}
