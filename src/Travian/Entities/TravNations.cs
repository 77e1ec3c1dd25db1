namespace SOLTALIX.Travian.Entities
{
    /// <summary>
    /// The playable nations, numbered from 1 in the order of their unit blocks.
    /// </summary>
    public enum TravNations
    {
        Romans = 1,
        Teutons = 2,
        Gauls = 3
    }
}
