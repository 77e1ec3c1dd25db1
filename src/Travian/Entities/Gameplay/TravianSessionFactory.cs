/*
 * Returns a new TravianSession, with no credentials yet, on every call.
 */
namespace SOLTALIX.Travian.Entities.Gameplay
{
    public class TravianSessionFactory
    {
        public ITravianSession CreateNewInstance()
        {
            return new TravianSession();
        }
    }
}
