// STAND-IN for AjaxControlToolkit's ExtenderControlBase (the library can't be had here), written for
// this project; it is not the real library. The common base of the extenders: a control that names a
// target control (TargetControlID), keeps its properties in ViewState and renders nothing. There is no
// client script. As in the toolkit, an enabled extender whose target can't be found is an error.
// Options of the real toolkit that only its client script used (PopupButtonID, BehaviorID, OnClientShown, ...) are
// accepted from markup as attributes and kept, but have no effect.
using System;
using System.Collections.Generic;
using System.Web.UI;

namespace AjaxControlToolkit
{
    public abstract class ExtenderControlBase : Control, IAttributeAccessor
    {
        private readonly Dictionary<string, string> attributes =
            new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public string TargetControlID
        {
            get { return (string)ViewState["TargetControlID"] ?? string.Empty; }
            set { ViewState["TargetControlID"] = value; }
        }

        public virtual bool Enabled
        {
            get { return (bool?)ViewState["Enabled"] ?? true; }
            set { ViewState["Enabled"] = value; }
        }

        /// <summary>The target control, or null when it can't be found.</summary>
        protected Control TargetControl
        {
            get { return FindControlHelper(TargetControlID); }
        }

        /// <summary>
        /// Finds a control by ID in this control's naming container, then in each naming container
        /// above it, as the toolkit does.
        /// </summary>
        protected Control FindControlHelper(string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            for (Control container = NamingContainer; container != null; container = container.NamingContainer)
            {
                Control found = container.FindControl(id);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Enabled && TargetControl == null)
            {
                throw new InvalidOperationException(string.IsNullOrEmpty(TargetControlID)
                    ? "The TargetControlID of '" + ID + "' is not valid. The value cannot be null or empty."
                    : "The TargetControlID of '" + ID + "' is not valid. A control with ID '" + TargetControlID + "' could not be found.");
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }

        string IAttributeAccessor.GetAttribute(string key)
        {
            string value;
            return attributes.TryGetValue(key, out value) ? value : null;
        }

        void IAttributeAccessor.SetAttribute(string key, string value)
        {
            attributes[key] = value;
        }
    }
}
