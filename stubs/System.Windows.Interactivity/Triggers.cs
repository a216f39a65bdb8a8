// Stand-in for the Blend SDK's System.Windows.Interactivity: triggers that run their actions when
// something happens on the element they are attached to, as Caliburn.Micro's Message.Attach uses them.
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Markup;

namespace System.Windows.Interactivity
{
    public interface IAttachedObject
    {
        DependencyObject AssociatedObject { get; }
        void Attach(DependencyObject dependencyObject);
        void Detach();
    }

    /// <summary>
    /// Attaches each item to the collection's element, also items added later.
    /// </summary>
    public abstract class AttachableCollection<T> : FreezableCollection<T>, IAttachedObject where T : DependencyObject, IAttachedObject
    {
        protected AttachableCollection()
        {
            ((INotifyCollectionChanged)this).CollectionChanged += OnItemsChanged;
        }

        public DependencyObject AssociatedObject { get; private set; }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (AssociatedObject == null) return;
            if (e.OldItems != null) foreach (T item in e.OldItems) item.Detach();
            if (e.NewItems != null) foreach (T item in e.NewItems) item.Attach(AssociatedObject);
        }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            foreach (var item in this) item.Attach(dependencyObject);
        }

        public void Detach()
        {
            foreach (var item in this) item.Detach();
            AssociatedObject = null;
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public sealed class TriggerCollection : AttachableCollection<TriggerBase>
    {
    }

    public sealed class TriggerActionCollection : AttachableCollection<TriggerAction>
    {
    }

    public abstract class TriggerAction : Freezable, IAttachedObject
    {
        public DependencyObject AssociatedObject { get; private set; }

        public bool IsEnabled { get; set; } = true;

        internal void CallInvoke(object parameter)
        {
            if (IsEnabled) Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    [ContentProperty("Actions")]
    public abstract class TriggerBase : Freezable, IAttachedObject
    {
        protected TriggerBase()
        {
            Actions = new TriggerActionCollection();
        }

        public DependencyObject AssociatedObject { get; private set; }

        public TriggerActionCollection Actions { get; }

        /// <summary>
        /// Runs every action of the trigger with the parameter, e.g. the event's arguments.
        /// </summary>
        protected void InvokeActions(object parameter)
        {
            foreach (var action in Actions) action.CallInvoke(parameter);
        }

        public void Attach(DependencyObject dependencyObject)
        {
            AssociatedObject = dependencyObject;
            Actions.Attach(dependencyObject);
            OnAttached();
        }

        public void Detach()
        {
            OnDetaching();
            Actions.Detach();
            AssociatedObject = null;
        }

        protected virtual void OnAttached()
        {
        }

        protected virtual void OnDetaching()
        {
        }

        protected override Freezable CreateInstanceCore() => (Freezable)Activator.CreateInstance(GetType());
    }

    public abstract class TriggerBase<T> : TriggerBase where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;
    }

    /// <summary>
    /// Runs its actions when the named event of the element is raised.
    /// </summary>
    public class EventTrigger : TriggerBase<DependencyObject>
    {
        private EventInfo eventInfo;
        private Delegate handler;

        public EventTrigger()
        {
        }

        public EventTrigger(string eventName)
        {
            EventName = eventName;
        }

        public string EventName { get; set; } = "Loaded";

        protected override void OnAttached()
        {
            eventInfo = AssociatedObject.GetType().GetEvent(EventName);
            if (eventInfo == null)
                throw new ArgumentException($"{AssociatedObject.GetType().Name} has no event {EventName}.");
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance));
            eventInfo.AddEventHandler(AssociatedObject, handler);
        }

        protected override void OnDetaching()
        {
            eventInfo?.RemoveEventHandler(AssociatedObject, handler);
        }

        private void OnEvent(object sender, EventArgs e)
        {
            InvokeActions(e);
        }
    }

    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction));

        /// <summary>
        /// The triggers of the element, made and attached on first use.
        /// </summary>
        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection();
                obj.SetValue(TriggersProperty, triggers);
                triggers.Attach(obj);
            }
            return triggers;
        }
    }
}
