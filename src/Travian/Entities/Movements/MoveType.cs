namespace SOLTALIX.Travian.Entities.Movements
{
    /// <summary>
    /// Kinds of movement on the village overview; MovementCollection maps the icons' classes to
    /// them.
    /// </summary>
    public enum MoveType
    {
        T1,
        T2,
        T3,
        T4,
        T5,
        Hero
    }
}
