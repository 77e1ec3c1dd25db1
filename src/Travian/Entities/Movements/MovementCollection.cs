/*
 * Keeps the list of troop movements parsed from a page's HTML, counts them down together and drops
 * each one when it completes. UpdateInfo empties the list, reads the rows of the movements table
 * inside the map_details div, and merges rows of the same move type into one Movement. It also
 * subscribes the collection to each new movement's completion. Tick then counts every movement
 * down, and a completing movement is removed through MovementCompleted, which passes it on through
 * Completeds. UpdateInfo must run before Tick has anything to count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reactive.Linq;
using SOLTALIX.Extensions;
using HtmlAgilityPack;
using SOLTALIX.Travian;

namespace SOLTALIX.Travian.Entities.Movements
{
    public sealed class MovementCollection : NotifyCollectionChangedBase
        , IEnumerable<Movement>
    {
        private readonly HtmlDocument htmlDocument;
        private readonly IDictionary<string, MoveType> moveTypes;
        private readonly ObservableCollection<Movement> movements;

        public MovementCollection(HtmlDocument htmlDocument)
        {
            // Maps the class attribute of a row's image to its move type. A class not in this
            // table makes the lookup in ParseMovements throw KeyNotFoundException.
            this.moveTypes = new Dictionary<string, MoveType>
                             {
                                 {"att2", MoveType.T2},
                                 {"att3", MoveType.T3},
                                 {"def1", MoveType.T1},
                                 {"def2", MoveType.T4},
                                 {"att1", MoveType.T5},
                                 {"hero_on_adventure", MoveType.Hero} 
                             };

            this.movements = new ObservableCollection<Movement>();
            // Every add, remove or clear on the inner list is republished as this collection's own
            // change notification.
            this.movements.CollectionChanged +=
                (s, e) => base.PublishCollectionChanged(e);
            Func<EventHandler<MovementEventArgs>, EventHandler<MovementEventArgs>> convert =
                handler => new EventHandler<MovementEventArgs>(handler.Invoke);

            // Completeds wraps the private CollectionChanged event, which carries completed
            // movements rather than list changes and is raised only from MovementCompleted.
            this.Completeds = from evnt in Observable.FromEventPattern<EventHandler<MovementEventArgs>, MovementEventArgs>(
                convert,
                e => { this.CollectionChanged += e; },
                    e => this.CollectionChanged -= e)
                    select evnt.EventArgs;

            this.htmlDocument = htmlDocument;
        }

        private event EventHandler<MovementEventArgs> CollectionChanged;
        public IObservable<MovementEventArgs> Completeds{get; private set;}
        public string BoardTitle { get; private set; }

        public IEnumerator<Movement> GetEnumerator()
        {
            return this.movements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.movements.GetEnumerator();
        }

        public void Tick()
        {
            // Indexed loop from the end because a movement that completes removes itself from the
            // list inside its own Tick, which a foreach enumerator would not survive and which
            // would shift the movements after it to an index already ticked.
            for (int i = movements.Count - 1; i >= 0; i--)
            {
                Movement movement = movements[i];
                movement.Tick();
            }
        }

        public void UpdateInfo()
        {
            // Clearing first means the list afterwards holds only what this page shows, and the
            // type lookup below only matches rows parsed earlier in this same call.
            this.movements.Clear();
            var divs = this.htmlDocument.DocumentNode.SelectNodes("//div ");

            foreach (var divNode in divs)
            {
                var id = divNode.Attributes["id"];
                const string mapDetailsTagName = "map_details";
                if(id == null || id.Value.Trim() != mapDetailsTagName) continue;

                // The div's markup is loaded as its own document so that the absolute //table
                // query searches only inside map_details. Run on the original node, an XPath
                // starting with // would search the whole page.
                var details = new HtmlDocument();
                details.LoadHtml(divNode.InnerHtml);
                var tables = details.DocumentNode.SelectNodes("//table ");

                foreach (var tableNode in tables)
                {
                    var tableId = tableNode.Attributes["id"];
                    if(tableId == null || tableId.Value.Trim() != "movements") continue;
                    // A table with fewer than two child nodes is skipped as having no movement
                    // rows.
                    if(tableNode.ChildNodes.Count < 2) continue;

                    var headers = tableNode.ChildNodes[0];
                    var headerDocument = new HtmlDocument();
                    headerDocument.LoadHtml(headers.InnerHtml);
                    var header = headerDocument.DocumentNode.SelectNodes("//th ").FirstOrDefault();

                    var movementsNodes = tableNode.SelectNodes(".//tr ");
                    bool first = true;
                    foreach (var movementNode in movementsNodes)
                    {
                        // The table's first row is its heading; only the rows after it are parsed.
                        if (first)
                        {
                            first = false;
                            continue;
                        }

                        var parsedMovement = ParseMovements(movementNode);
                        // A row is added only when no movement of its type is in the list, so each
                        // type appears at most once and SingleOrDefault never meets two matches.
                        // Two rows of the same type end as one movement carrying the later row's
                        // values.
                        Movement existedMovement = this.movements.SingleOrDefault(m => m.Type == parsedMovement.Type);
                        if (existedMovement == null)
                        {
                            this.movements.Add(parsedMovement);
                            // This subscription routes the new movement's completion into
                            // MovementCompleted.
                            parsedMovement.Completeds.Subscribe(MovementCompleted);
                        }
                        else
                        {
                            existedMovement.UpdateInfo(parsedMovement.Type, parsedMovement.Duration, parsedMovement.FullName, parsedMovement.Count, parsedMovement.IsToVillage, parsedMovement.Title);
                        }
                    }
                }
            }

            var boardNode = htmlDocument.DocumentNode.SelectSingleNode(T4XPathes.VillageMovementsFromOverview);
            // Without the board node, BoardTitle keeps the value from the previous call, or null
            // if none was ever found.
            if (boardNode == null) return;
            this.BoardTitle = boardNode.ChildNodes[0].InnerText.RemoveTrashSymbols();
        }

        private void MovementCompleted(MovementEventArgs e)
        {
            // Removing raises the list's change notification, and the next call then hands the
            // same movement to Completeds subscribers.
            this.movements.Remove(e.CompletedMovement);
            OnCollectionChanged(new MovementEventArgs(e.CompletedMovement));
        }

        private void OnCollectionChanged(MovementEventArgs eventArgs)
        {
            var collectionChanged = CollectionChanged;
            if (collectionChanged != null)
                collectionChanged(this, eventArgs);
        }

        private Movement ParseMovements(HtmlNode movementLine)
        {
            // The image in the row's second child node gives the type from its class and the
            // movement's full name from its title.
            HtmlNode movements_troopsTitleNode = movementLine.ChildNodes[1].ChildNodes[0];
            HtmlNode movement_imgNode = movements_troopsTitleNode.ChildNodes[0];
            string movement_title = movement_imgNode.Attributes["title"].Value;
            MoveType movement_type = moveTypes[movement_imgNode.Attributes["class"].Value];

            HtmlNode movements_troopsAtack = movementLine.ChildNodes[3].ChildNodes[0];
            // Count is the text before the first '&' and the name is the text after the first ';'.
            // For "12&nbsp;Name", '&' at 2 gives count "12" and ';' at 7 gives name "Name". Text
            // without '&' makes Remove throw ArgumentOutOfRangeException.
            int andTextPosition = movements_troopsAtack.InnerText.IndexOf('&');
            int movement_countOfTroops = movements_troopsAtack.InnerText.Remove(
                andTextPosition, movements_troopsAtack.InnerText.Length - andTextPosition).ToInt();
            int movement_numberOfnameSeporator = movements_troopsAtack.InnerText.IndexOf(';');
            // The movement goes to the village when the class attribute of the troop node's first
            // child, converted with ToInt, equals 2.
            bool movement_isToVill = movements_troopsAtack
                                                .ChildNodes[0].Attributes["class"]
                                                .Value.ToInt() == 2;
            string movement_name = movements_troopsAtack.InnerText.Remove(0, movement_numberOfnameSeporator + 1);

            var movements_duration = movements_troopsAtack.NextSibling.InnerText.ToTimeSpan();

            // The image title becomes FullName, and the text after the first ';' becomes Title.
            return new Movement(
                movement_type,
                movements_duration,
                movement_title,
                movement_countOfTroops,
                movement_isToVill,
                movement_name);
        }
    }
}
