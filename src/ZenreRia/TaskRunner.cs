/*
 * Times each Run of a subclass's Execute and passes the start time and elapsed duration to
 * RunComplete, which does nothing unless overridden. If Execute throws, RunComplete is skipped.
 */
using System;

namespace Privobex
{
    public abstract class TaskRunner
    {
        public virtual string DisplayName => this.GetType().Name;

        public void Run()
        {
            var startTime = DateTimeOffset.Now;
            this.Execute();
            this.RunComplete(startTime, DateTimeOffset.Now - startTime);
        }

        protected abstract void Execute();

        protected virtual void RunComplete(DateTimeOffset startTime, TimeSpan duration)
        {
        }
    }
}
