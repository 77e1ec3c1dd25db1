/*
 * Lists the four resources that game costs are counted in.
 */
namespace SOLTALIX.Travian.Entities.Economic
{
    public enum ResourceType
    {
        Lumber,
        Clay,
        Iron,
        Crop
    }
}
