/*
 * Reads the troops shown on a village overview page into a home-category Army. UpdateInfo must run
 * before lookups or enumeration return anything. It finds the troop table by XPath, stores its
 * title, then rebuilds the army from each row that ParseTroop turns into a Troop.
 */
using System.Collections;
using System.Collections.Generic;
using SOLTALIX.Extensions;
using HtmlAgilityPack;
using SOLTALIX.Travian;

namespace SOLTALIX.Travian.Entities.Military
{
    public sealed class VillageTroops : IEnumerable<Troop>
    {
        private readonly HtmlDocument htmlDocument;
        private readonly Army troops;

        public VillageTroops(HtmlDocument htmlDocument)
        {
            // A plain Army rather than a NationalArmy, so troops of any class found on the page
            // can be added.
            troops = new Army{Category = ArmyType.Home};
            this.htmlDocument = htmlDocument;
        }

        public string BoardTitle { get; internal set; }

        public Troop this[TrooperClass type]
        {
            // Null when the page listed no troop of that class.
            get { return troops[type]; }
        }

        public IEnumerator<Troop> GetEnumerator()
        {
            return troops.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return troops.GetEnumerator();
        }

        public void UpdateInfo()
        {
            HtmlNode troopsInfo = htmlDocument.DocumentNode.SelectSingleNode(T4XPathes.VillageTroopsFromOverview);
            // Children 1 and 2 of the table node hold the board title and the rows container.
            BoardTitle = troopsInfo.ChildNodes[1].InnerText.RemoveTrashSymbols();

            HtmlNode divTroopsInfo = troopsInfo.ChildNodes[2];

            // Cleared first, so a repeated call replaces the earlier results instead of appending
            // to them.
            troops.Clear();
            // Visits only the odd child indices 1, 3, 5 and so on.
            for (int i = 1; i < divTroopsInfo.ChildNodes.Count; i += 2)
            {
                HtmlNode troopLine = divTroopsInfo.ChildNodes[i];
                Troop parsedTrooper = ParseTroop(troopLine);
                if (parsedTrooper != null)
                {
                    troops.Add(parsedTrooper);
                }
            }
        }

        private static Troop ParseTroop(HtmlNode troopLine)
        {
            // A row with a single child yields no troop, so returning null makes UpdateInfo skip
            // it.
            if (troopLine.ChildNodes.Count == 1)
            {
                return null;
            }
            HtmlNode troopInfo = troopLine.ChildNodes[1].ChildNodes[0].ChildNodes[0];
            var troopClass = (TrooperClass) troopInfo.Attributes["class"].Value.ToInt();

            // When the class attribute is exactly "unit uhero", the class produced by ToInt is
            // replaced with TrooperClass.Hero.
            if (troopInfo.Attributes["class"].Value == "unit uhero")
            {
                troopClass = TrooperClass.Hero;
            }

            string name = troopInfo.Attributes["title"].Value;

            // The count is read from the row's child at index 3.
            int count = troopLine.ChildNodes[3].InnerText.ToInt();
            return new Troop(count, troopClass, name);
        }
    }
}
