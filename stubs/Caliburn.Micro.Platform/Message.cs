// Stand-in for the WPF half of the Caliburn.Micro package, which this build cannot get: a button's
// "Method" or "Method(param, ...)" calls that method on the nearest DataContext that has it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Caliburn.Micro
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty = DependencyProperty.RegisterAttached(
            "Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        public static void SetAttach(DependencyObject element, string value)
        {
            element.SetValue(AttachProperty, value);
        }

        public static string GetAttach(DependencyObject element)
        {
            return (string)element.GetValue(AttachProperty);
        }

        private static void OnAttachChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            // Only a button's Click is wired here; Caliburn.Micro parses trigger-and-action text
            // and attaches to any element's default event.
            if (element is ButtonBase button && e.OldValue == null)
                button.Click += OnClick;
        }

        private static void OnClick(object sender, RoutedEventArgs e)
        {
            var source = (FrameworkElement)sender;
            var text = GetAttach(source);
            var open = text.IndexOf('(');
            var methodName = (open < 0 ? text : text.Substring(0, open)).Trim();
            var parameters = open < 0
                ? new string[0]
                : text.Substring(open + 1, text.LastIndexOf(')') - open - 1).Split(',')
                    .Select(x => x.Trim()).Where(x => x.Length > 0).ToArray();

            for (DependencyObject element = source; element != null; element = VisualTreeHelper.GetParent(element))
            {
                var target = (element as FrameworkElement)?.DataContext;
                var method = target?.GetType().GetMethod(methodName);
                if (method == null)
                    continue;

                ActionMessage.InvokeAction(new ActionExecutionContext
                {
                    Source = source,
                    View = element,
                    Target = target,
                    Method = method,
                    Parameters = parameters
                });
                return;
            }
        }
    }

    public static class ActionMessage
    {
        /// <summary>
        /// This stub just calls the method; Caliburn.Micro also applies a Can-prefixed guard that
        /// enables the element.
        /// </summary>
        public static Action<ActionExecutionContext> InvokeAction = context =>
            context.Method.Invoke(context.Target, MessageBinder.DetermineParameters(context, context.Method.GetParameters()));
    }

    public class ActionExecutionContext
    {
        public FrameworkElement Source { get; set; }

        public DependencyObject View { get; set; }

        public object Target { get; set; }

        public MethodInfo Method { get; set; }

        /// <summary>
        /// The parameter texts written between the parentheses.
        /// </summary>
        public string[] Parameters { get; set; }
    }

    /// <summary>
    /// SpecialValues starts empty in this stub; Caliburn.Micro registers $eventArgs, $dataContext,
    /// $source, $view and $executionContext, so such texts here pass through as plain strings.
    /// </summary>
    public static class MessageBinder
    {
        /// <summary>
        /// Keyed by the lower-case "$name" that a parameter text may give.
        /// </summary>
        public static readonly Dictionary<string, Func<ActionExecutionContext, object>> SpecialValues =
            new Dictionary<string, Func<ActionExecutionContext, object>>();

        public static object[] DetermineParameters(ActionExecutionContext context, ParameterInfo[] requiredParameters)
        {
            return requiredParameters.Select((parameter, index) =>
            {
                var text = context.Parameters[index];
                var value = SpecialValues.TryGetValue(text.ToLowerInvariant(), out var resolve) ? resolve(context) : text;
                return Convert.ChangeType(value, parameter.ParameterType, CultureInfo.InvariantCulture);
            }).ToArray();
        }
    }
}
