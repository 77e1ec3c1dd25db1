/*
 * Holds the name, coordinates, capital marker and owner of a map position, read from the position
 * details page. Update pulls each value from a parsed HTML node with the XPath expressions in
 * T4XPathes. Name, Location and IsCapital have private setters, so Update is the only way to
 * change them, and each assignment publishes a property-changed notification.
 */
using System;
using System.Linq;
using SOLTALIX.Communication;
using SOLTALIX.Extensions;
using SOLTALIX.Travian.Entities.Gameplay;
using HtmlAgilityPack;

namespace SOLTALIX.Travian.Entities.Navigation
{
    /// <summary>
    /// Contains details about the position obtained from the position details page
    /// </summary>
    public sealed partial class PositionDetails : NotifyPropertyChangedBase
    {
        #region Constructors

        public PositionDetails(ISiteBrowser siteBrowser)
        {
            siteBrowser.EnsureNotNull();

            this.siteBrowser = siteBrowser;
            // Player is created once here; Update refreshes it in place rather than replacing it.
            Player = new PlayerLink(this.siteBrowser);
        }

        #endregion

        #region Properties

        public Point Location
        {
            get { return location; }
            private set
            {
                location = value;
                PublishPropertyChanged("Location");
            }
        }

        public string Name
        {
            get { return name; }
            private set
            {
                name = value;
                PublishPropertyChanged("Name");
            }
        }

        /// <summary>
        /// A string that keeps the marker's raw page text rather than a flag.
        /// </summary>
        public string IsCapital
        {
            get { return isCapital; }
            private set
            {
                isCapital = value;
                PublishPropertyChanged("IsCapital");
            }
        }

        #endregion

        #region Operations

        /// <summary>
        /// Reads the details from the position details page; a village without the capital
        /// marker gets an empty IsCapital.
        /// </summary>
        public void Update(HtmlNode fromNode)
        {
            // The name and coordinate nodes are used without a null check, so the node must
            // contain both.
            Name = fromNode.SelectSingleNode(T4XPathes.PositionNameFromDetails).InnerText.RemoveTrashSymbols().Trim();
            Location = fromNode.SelectSingleNode(T4XPathes.PositionCoordinatesFromDetails).InnerText.ToPoint();

            HtmlNode capitalNode = fromNode.SelectSingleNode(T4XPathes.PositionCapitalFromDetails);
            IsCapital = capitalNode == null ? string.Empty : capitalNode.InnerText;

            // The owner node is passed unchecked to the existing PlayerLink's Update.
            Player.Update(fromNode.SelectSingleNode(T4XPathes.PositionOwnerFromDetails));
        }

        #endregion
    }
}
