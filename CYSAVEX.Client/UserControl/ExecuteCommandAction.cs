/*
 * Runs a bound ICommand when its trigger fires, by default a left mouse button press on a
 * UIElement, passing the bound CommandParameter. Both values are dependency properties, so XAML
 * data binding can set them, and the instance properties read and write them through GetValue and
 * SetValue.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;

namespace CYSAVEX.Client.UserControl
{
    /// <summary>
    /// 触发命令(左键单击)
    /// </summary>
    [DefaultTrigger(typeof(UIElement), typeof(System.Windows.Interactivity.EventTrigger), "MouseLeftButtonDown")]
    public class ExecuteCommandAction : TargetedTriggerAction<UIElement>
    {
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.RegisterAttached("CommandParameter", typeof(object), typeof(ExecuteCommandAction), new FrameworkPropertyMetadata());

        /// <summary>
        /// Registered with RegisterAttached but used here as ordinary properties of the action,
        /// with a default value of null.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ExecuteCommandAction), new FrameworkPropertyMetadata());
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// The trigger's event argument is ignored. The bound CommandParameter is passed instead.
        /// </summary>
        protected override void Invoke(object parameter)
        {
            // With no command bound, the trigger does nothing.
            if (Command != null)
            {
                // CanExecute is checked first, so a disabled command is skipped silently.
                if (Command.CanExecute(CommandParameter))
                {
                    Command.Execute(CommandParameter);
                }
            }
        }
    }
}
