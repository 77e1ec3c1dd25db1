using SOLTALIX.Communication;
using SOLTALIX.Travian.Entities.Gameplay;

namespace SOLTALIX.Travian.Entities.Navigation
{
    public sealed partial class PositionDetails
    {
        #region Fields

        private readonly ISiteBrowser siteBrowser;
        private Point location;
        private string name;
        private string isCapital;

        #endregion

        #region Properties

        /// <summary>
        /// The position's owner, updated with the rest of the details.
        /// </summary>
        public PlayerLink Player { get; private set; }

        #endregion
    }
}
