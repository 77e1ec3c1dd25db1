/*
 * Marks an adventure as normal or dangerous; no other level exists.
 */
namespace SOLTALIX.Travian.Entities.Heroic
{
    public enum AdventureDanger
    {
        Normal,
        Dangerous
    }
}
