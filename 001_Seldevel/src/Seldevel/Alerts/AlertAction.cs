using System;
using CollectorHub;
using HandlebarsDotNet;
using Seldevel.Model;
using Seldevel.Settings;
using App.Alerts;

namespace Seldevel.Alerts
{
    /// <summary>
    /// What an alert does while it is High. Texts are mustache templates rendered by Handlebars
    /// without HTML escaping.
    /// </summary>
    public abstract class AlertAction
    {
        private static readonly IHandlebars Renderer = Handlebars.Create(new HandlebarsConfiguration { NoEscape = true });

        private Alert owner;

        protected AlertAction()
        {
            SettingAttribute.ApplyDefaults(this);
        }

        public abstract string TypeID { get; }

        public abstract string TypeName { get; }

        public virtual bool CloudAccessible => false;

        public ICollector Collector { get; private set; }

        public HostInfo Host { get; private set; }

        public string LastPerformResultDescription { get; protected set; }

        public void Start(Alert alert, ICollector collector, HostInfo host)
        {
            owner = alert;
            Collector = collector;
            Host = host;
            PerformStart();
        }

        public void Stop()
        {
            PerformStop();
        }

        protected abstract void PerformStart();

        protected abstract void PerformStop();

        /// <summary>
        /// Runs while the alert is High; didChange tells that it has just become High.
        /// </summary>
        public abstract void PerformAction(AlertLevel state, bool didChange, ITraceEventArgs args);

        /// <summary>
        /// Acts once as a test and returns a JSON object's text describing what was done.
        /// </summary>
        public abstract string PerformTestAlert();

        /// <summary>
        /// A null data source means the default one.
        /// </summary>
        protected string RenderTemplate(string template, AlertTemplateDataSource ds = null, object extra = null, bool flag = false)
        {
            return Renderer.Compile(template ?? string.Empty)(ds ?? CreateDefaultTemplateDataSource());
        }

        public string RenderTemplateFilePath(string template, AlertTemplateDataSource ds)
        {
            return RenderTemplate(template, ds);
        }

        public AlertTemplateDataSource CreateDefaultTemplateDataSource()
        {
            return new AlertTemplateDataSource
            {
                AlertAction = this,
                Collector = Collector,
                Host = Host,
                AlertName = owner?.Name
            };
        }

        /// <summary>
        /// Reports an error raised outside PerformAction to the alert's owner.
        /// </summary>
        public void TriggerContextException(Exception e)
        {
            owner?.OnError(e);
        }
    }
}
