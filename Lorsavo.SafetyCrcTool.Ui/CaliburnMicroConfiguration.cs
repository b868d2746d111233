/*
 * Customizes Caliburn.Micro action handling. Configure adds $true and $false as bindable
 * action-parameter values and replaces the global action invoker. The replacement calls the action
 * method and turns a returned Task, a single IResult or an IResult sequence into an enumerator. It
 * runs that enumerator as a coroutine and passes any completion error to the supplied callback.
 * Configure should run only once, because adding the same key to the SpecialValues dictionary a
 * second time throws.
 */
#pragma warning disable 1591

using System;
using System.Threading.Tasks;
using Caliburn.Micro;

namespace Lorsavo.SafetyCrcTool.Ui
{
    internal static class CaliburnMicroConfiguration
    {
        public static void Configure(Action<Exception> handleExceptionCallback)
        {
            AddMessageBinderSpecialValues();

            // Global static hook: from here on, every action message in the application goes
            // through this invoker.
            ActionMessage.InvokeAction = x => InvokeAction(x, handleExceptionCallback);
        }

        private static void AddMessageBinderSpecialValues()
        {
            MessageBinder.SpecialValues.Add("$true", ctx => true);
            MessageBinder.SpecialValues.Add("$false", ctx => false);
        }

        private static void InvokeAction(ActionExecutionContext context, Action<Exception> handleExceptionCallback)
        {
            var parameters = MessageBinder.DetermineParameters(context, context.Method.GetParameters());
            // Exceptions thrown synchronously by the method surface here wrapped in
            // TargetInvocationException. They propagate to the caller rather than to the callback.
            var value = context.Method.Invoke(context.Target, parameters);
            // Each check feeds the next, normalizing to one enumerator: a Task becomes an IResult,
            // an IResult becomes a one-element array, and a sequence becomes its enumerator. A
            // void method yields null, and nothing further runs.
            if (value is Task task)
            {
                value = task.AsResult();
            }

            if (value is IResult result)
            {
                value = new[] { result };
            }

            if (value is System.Collections.Generic.IEnumerable<IResult> enumerable)
            {
                value = enumerable.GetEnumerator();
            }

            if (value is System.Collections.Generic.IEnumerator<IResult> enumerator)
            {
                Coroutine.BeginExecute(enumerator, new CoroutineExecutionContext
                {
                    Source = context.Source,
                    View = context.View,
                    Target = context.Target
                },
                    (s, e) => ResultCompletionCallback(handleExceptionCallback, e));
            }
        }

        private static void ResultCompletionCallback(Action<Exception> handleExceptionCallback, ResultCompletionEventArgs e)
        {
            if (e.Error != null)
            {
                // Only one AggregateException level is unwrapped, and only its first inner
                // exception is reported. Cancelled coroutines carry no Error and are ignored.
                handleExceptionCallback(e.Error is AggregateException ex ? ex.InnerException : e.Error);
            }
        }
    }
}
#pragma warning restore 1591
