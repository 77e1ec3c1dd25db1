/*
 * Models a hero read from one HtmlDocument page. Hero rejects a null document, then passes the
 * same document to HeroHeader and HeroStatus, so all three read one page. Hero.UpdateInfo fills
 * HeroHeader's URI and name from a single image node found by XPath. HeroSkill and Adventure are
 * plain holders with internal setters, filled only from inside this assembly.
 */
using System.Collections.Generic;
using SOLTALIX.Extensions;
using HtmlAgilityPack;
using SOLTALIX.Travian.Entities.Economic;

namespace SOLTALIX.Travian.Entities.Heroic
{
    public sealed class Hero : NotifyPropertyChangedBase
    {
        private readonly HtmlDocument htmlDocument;

        public Hero(HtmlDocument htmlDocument)
        {
            // The null check runs before the field is stored, so HeroHeader and HeroStatus are
            // never built around a null document.
            htmlDocument.EnsureNotNull();
            this.htmlDocument = htmlDocument;
            // Adventures starts as an empty list rather than null, so callers can enumerate it at
            // once; nothing in this class adds to it.
            Adventures = new List<Adventure>();
            // HeroName and HeroUri stay null until UpdateInfo runs.
            this.HeroHeader = new HeroHeader(this.htmlDocument);
            Status = new HeroStatus(this.htmlDocument);
        }

        #region [ Prop: HeroHeader                     ]
        public HeroHeader HeroHeader { get; private set; }
        #endregion

        #region [ Prop: Strength                       ]
        public HeroSkill Strength { get; private set; }
        #endregion

        #region [ Prop: OffBonus                       ]
        public HeroSkill OffBonus { get; private set; }
        #endregion

        #region [ Prop: DefBonus                       ]
        public HeroSkill DefBonus { get; private set; }
        #endregion

        #region [ Prop: ProductionPoints               ]
        public HeroSkill ProductionPoints { get; private set; }
        #endregion

        #region [ Prop: ResourceBonus                  ]
        public ResourceType ResourceBonus
        { get; private set; }
        #endregion

        #region [ Prop: Health                         ]
        public int Health
        {
            get; private set;
        }
        #endregion

        #region [ Prop: Experience                     ]
        public int Experience
        {
            get; private set;
        }
        #endregion

        #region [ Prop: Level                          ]
        public int HeroLvl { get; private set; }
        #endregion

        #region [ Prop: Speed                          ]
        public int Speed { get; private set; }
        #endregion

        #region [ Prop: Status                         ]

        public HeroStatus Status { get; private set; }

        #endregion

        #region [ Prop: Adventure                      ]
        public IList<Adventure> Adventures { get; private set; }

        #endregion

        #region [ Internal methods for the Player      ]

        public void UpdateInfo()
        {
            // Only the header is refreshed; skills, health, experience, level, speed and adventures
            // keep their defaults.
            this.HeroHeader.UpdateInfo();
        }

#endregion
    }

    /// <summary>
    /// HeroSkill only holds values. Its internal setters mean only code in this assembly can fill
    /// it.
    /// </summary>
    public sealed class HeroSkill
    {
        public string Name { get; internal set; }
        public double Power { get; internal set; }
        public int Points { get; internal set; }
    }

    /// <summary>
    /// Adventure holds values the same way as HeroSkill, with setters limited to this assembly.
    /// </summary>
    public sealed class Adventure
    {
        public AdventureDanger Danger { get; internal set; }
        public string RelativeUrl { get; internal set; }
        public System.TimeSpan MoveTime { get; internal set; }
        public System.TimeSpan TimeLeft { get; internal set; }
        public Point Location { get; internal set; }
    }

    public sealed class HeroHeader
    {
        private readonly HtmlDocument htmlDocument;

        /// <summary>
        /// This constructor does not check for null itself. It relies on Hero's check, since Hero
        /// is the only creator shown.
        /// </summary>
        internal HeroHeader(HtmlDocument htmlDocument)
        {
            this.htmlDocument = htmlDocument;
        }
        #region [ Prop: HeroUri                        ]
        public string HeroUri { get; private set; }
        #endregion
        #region [ Prop: HeroName                       ]

        public string HeroName { get; private set; }

        #endregion

        /// <summary>
        /// SelectSingleNode returns the first match or null. If no node matches, the next line
        /// throws NullReferenceException. A missing src or title attribute also throws, because the
        /// Attributes indexer returns null for an absent name.
        /// </summary>
        internal void UpdateInfo() 
        {
            var headerImageNode = htmlDocument.DocumentNode.SelectSingleNode(T4XPathes.HeroHeadFromAnyPage);
            // Both values come from the same node, so the URI and the name always describe the
            // same hero image.
            this.HeroUri = headerImageNode.Attributes["src"].Value;
            this.HeroName = headerImageNode.Attributes["title"].Value;
        }
    }

    /// <summary>
    /// Every setter here is private and nothing in the class assigns them. Location and LocationId
    /// keep their defaults, IsAtHome and IsDead stay false, and Message stays null.
    /// </summary>
    public sealed class HeroStatus
    {
        private readonly HtmlDocument htmlDocument;

        internal HeroStatus(HtmlDocument htmlDocument)
        {
            this.htmlDocument = htmlDocument;
        }
        #region [ Prop: Location                       ]
        public Point Location { get; private set; }
        #endregion
        #region [ Prop: LocationId                     ]
        public int LocationId { get; private set; }
        #endregion
        #region [ Prop: IsAtHome                       ]
        public bool IsAtHome { get; private set; }
        #endregion
        #region [ Prop: IsDead                         ]
        public bool IsDead { get; private set; }
        #endregion
        #region [ Prop: Message                        ]
        public string Message { get; private set; }
        #endregion
    }
}
