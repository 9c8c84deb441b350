/*
 * Adds an annotation to the collector's timeline when the alert fires. PerformAction places it at
 * the trace date of the triggering event. PerformTestAlert places it five seconds before the
 * current clock time and returns JSON notes naming the rendered text. Both paths go through
 * AddCommentToTimegraph, which renders the Comment setting as a template and hands the result to
 * Collector.UpdateComment as a new annotation.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Reflection;
using Utils;
using Seldevel.Common;
using Seldevel.Model;
using Seldevel.Settings;
using E;
using App.Alerts;

namespace Seldevel.Alerts.Actions
{
    [Obfuscation(ApplyToMembers = true)]
    public class AddComment : AlertAction
    {
        public override string TypeID => "AddComment";

        public override string TypeName => "Add Comment to Event";

        [Setting]
        public string Comment { get; set; }

        public override Boolean CloudAccessible => true;

        protected override void PerformStart()
        {
        }

        public override void PerformAction(AlertLevel state, Boolean didChange, ITraceEventArgs traceEventArgs)
        {
            // The alert level and change flag are not used, so every call that reaches this method
            // adds one comment.
            AddCommentToTimegraph(traceEventArgs.TraceDate);
        }

        public override string PerformTestAlert()
        {
            JObject jsonObject = new JObject();

            //Create comment 5s before the present
            string output = AddCommentToTimegraph(Clock.UtcNow - TimeSpan.FromSeconds(5));

            jsonObject["Notes"] = "Successfully added comment '" + output + "' to the Timegraph";

            return jsonObject.ToString();
        }

        protected override void PerformStop()
        {
        }

        public string AddCommentToTimegraph(DateTime dateTime)
        {
            // The template is rendered without a data source. Only values the base class supplies
            // by default can appear in the comment.
            string output = RenderTemplate(Comment,
            null,
            null, false); // render the mustache comment

            // The annotation is always submitted with CommentAction.Create. Each call therefore
            // adds a new comment and does not edit an existing one.
            Collector.UpdateComment(new Annotation(dateTime, output), CommentAction.Create);

            return output;
        }
    }
}
