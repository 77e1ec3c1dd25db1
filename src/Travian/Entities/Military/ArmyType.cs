/*
 * Kinds of army; home troops are the only kind defined.
 */
namespace SOLTALIX.Travian.Entities.Military
{
    public enum ArmyType
    {
        Home
    }
}
