// Stand-in for Xamarin.CommunityToolkit's EventToCommandBehavior: runs Command when the named event of its element fires.
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Behaviors
{
    public class EventToCommandBehavior : Behavior<VisualElement>
    {
        public static readonly BindableProperty EventNameProperty =
            BindableProperty.Create(nameof(EventName), typeof(string), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(EventToCommandBehavior));
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(EventToCommandBehavior));

        public string EventName { get => (string)GetValue(EventNameProperty); set => SetValue(EventNameProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

        EventInfo eventInfo;
        Delegate handler;

        protected override void OnAttachedTo(VisualElement view)
        {
            base.OnAttachedTo(view);
            // Behaviors get no BindingContext from Forms: take the element's.
            SetBinding(BindingContextProperty, new Binding(nameof(BindingContext), source: view));
            eventInfo = view.GetType().GetRuntimeEvent(EventName)
                ?? throw new ArgumentException($"EventToCommandBehavior: no event '{EventName}'");
            var method = typeof(EventToCommandBehavior).GetMethod(nameof(OnEvent), BindingFlags.NonPublic | BindingFlags.Instance);
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method);
            eventInfo.AddEventHandler(view, handler);
        }

        protected override void OnDetachingFrom(VisualElement view)
        {
            eventInfo?.RemoveEventHandler(view, handler);
            RemoveBinding(BindingContextProperty);
            base.OnDetachingFrom(view);
        }

        /// <summary>
        /// The event's own arguments are never passed on here, while the toolkit's behavior has an
        /// EventArgsConverter that can turn them into the parameter when CommandParameter is null.
        /// </summary>
        void OnEvent(object sender, EventArgs e)
        {
            if (Command?.CanExecute(CommandParameter) == true)
                Command.Execute(CommandParameter);
        }
    }
}
