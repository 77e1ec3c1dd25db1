using HtmlAgilityPack;
using SOLTALIX.Communication;
using SOLTALIX.Extensions;

namespace SOLTALIX.Travian.Entities.Gameplay
{
    /// <summary>
    /// A link to a player's profile, read from a page; it keeps the browser that shows that page.
    /// </summary>
    public sealed class PlayerLink : NotifyPropertyChangedBase
    {
        private readonly ISiteBrowser siteBrowser;
        private string name;
        private string url;

        public PlayerLink(ISiteBrowser siteBrowser)
        {
            siteBrowser.EnsureNotNull();
            this.siteBrowser = siteBrowser;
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

        public string Url
        {
            get { return url; }
            private set
            {
                url = value;
                PublishPropertyChanged("Url");
            }
        }

        /// <summary>
        /// Takes the name and the address from the link node itself.
        /// </summary>
        public void Update(HtmlNode linkNode)
        {
            Name = linkNode.InnerText.RemoveTrashSymbols().Trim();
            Url = linkNode.GetAttributeValue("href", string.Empty);
        }
    }
}
