/*
 * Groups troops by role: offense, cavalry offense, defense, village units and other.
 */
namespace SOLTALIX.Travian.Entities.Military
{
    public enum Corps
    {
        Offensive,
        CavalryOffensive,
        Defense,
        Village,
        Other
    }
}
