/*
 * A countdown for one troop movement. It holds the move type, remaining duration, troop count,
 * destination flag and two text labels, and raises a property change notification whenever any of
 * them is set. On the tick that finds the duration already at zero, it raises a completion event.
 * Completion is exposed only through the Completeds observable, which wraps the private Completed
 * event, and MovementEventArgs carries the finished movement to subscribers.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using SOLTALIX.Extensions;

namespace SOLTALIX.Travian.Entities.Movements
{
    public sealed class Movement : NotifyPropertyChangedBase
    {
        public Movement(MoveType type, TimeSpan duration,
            string fullName, int count, bool isToVillage, string title)
        {
            // Setting values through UpdateInfo instead of the fields makes construction publish
            // one change notification per property, the same path a later refresh takes.
            this.UpdateInfo(type, duration, fullName, count, isToVillage, title);

            Func<EventHandler<MovementEventArgs>, EventHandler<MovementEventArgs>> convert = handler => new EventHandler<MovementEventArgs>(handler.Invoke);
            // Each subscription to Completeds attaches a handler to the private Completed event,
            // and disposing the subscription detaches it, so the event has listeners only while
            // someone is subscribed.
            Completeds = from iEvent in Observable.FromEventPattern<EventHandler<MovementEventArgs>, MovementEventArgs>(
                    convert,
                    e => this.Completed += e,
                    e => this.Completed -= e)
                    select iEvent.EventArgs;
        }

        private MoveType type;
        private TimeSpan duration;
        private string fullName;
        private string title;
        private int count;
        private bool isToVillage;

        private event EventHandler<MovementEventArgs> Completed;
        public IObservable<MovementEventArgs> Completeds { get; private set; }

        public MoveType Type
        {
            get { return this.type; }
            private set
            {
                this.type = value;
                PublishPropertyChanged("Type");
            }
        }

        public TimeSpan Duration
        {
            get { return this.duration; }
            private set
            {
                this.duration = value;
                PublishPropertyChanged("Duration");
            }
        }

        public string FullName
        {
            get { return fullName; }
            private set
            {
                this.fullName = value;
                PublishPropertyChanged("FullName"); 
            }
        }

        public string Title
        {
            get { return this.title; }
            private set
            {
                this.title = value;
                PublishPropertyChanged("Title"); 
            }
        }

        public int Count
        {
            get { return this.count; }
            private set
            {
                this.count = value;
                PublishPropertyChanged("Count");
            }
        }

        public bool IsToVillage
        {
            get { return this.isToVillage; }
            private set
            {
                this.isToVillage = value;
                PublishPropertyChanged("IsToVillage");
            }
        }

        public void Tick()
        {
            // Completion fires on the tick that finds Duration already zero, which is one tick
            // after the decrement that reached zero. It fires again on each further tick while
            // Duration stays zero, because this branch never changes Duration.
            if (this.Duration == TimeSpan.Zero)
            {
                OnCompleted(new MovementEventArgs(this));
                return;
            }
            this.Duration = this.Duration.Dec();
        }

        public void UpdateInfo(MoveType type, TimeSpan duration, string fullName, int count, bool isToVillage, string title)
        {
            this.Count = count;
            this.Type = type;
            this.Duration = duration;
            this.FullName = fullName;
            this.IsToVillage = isToVillage;
            this.Title = title;
        }

        private void OnCompleted(MovementEventArgs eventArgs)
        {
            // Copying the delegate first means a handler removed between the null check and the
            // call cannot leave a null to invoke.
            var completed = this.Completed;
            if (completed != null) completed(this, eventArgs);
        }
    }
    public class MovementEventArgs : EventArgs
    {
        public MovementEventArgs(Movement completedMovement)
        {
            this.CompletedMovement = completedMovement;
        }

        public Movement CompletedMovement { get; private set; }
    }
}
