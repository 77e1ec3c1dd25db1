/*
 * Three-valued catapult target enum. Members take implicit values 0, 1 and 2, matching their
 * counts.
 */
namespace SOLTALIX.Travian.Entities.Military
{
    public enum CatapultsTargetsAvailable
    {
        None,
        OneTarget,
        TwoTargets
    }
}
