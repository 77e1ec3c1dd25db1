/*
 * Exposes one shared TroopsDictionary, built by the static constructor on the first use of the
 * class.
 */
namespace SOLTALIX.Travian.Entities.Military
{
    public static class TroopsLibrary
    {
        private static readonly TroopsDictionary TroopsDictionary;

        static TroopsLibrary()
        {
            TroopsDictionary = new TroopsDictionary();
        }

        public static TroopsDictionary Troops
        {
            get { return TroopsDictionary; }
        }
    }
}
