using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace PFCoDIA.Components.GUI.NativeControls.AdvancedTooltip
{
    /// <summary>What shows tooltips for registered controls.</summary>
    public interface ITooltipManager
    {
        /// <summary>A client shows its own text as a tooltip while the text does not fit in it.</summary>
        void SetAdvancedTooltipClientDetected(object client, bool detected);

        /// <summary>A proxy passes the tooltips of the controls inside it on: each of them becomes a client.</summary>
        void SetAdvancedTooltipProxyDetected(object proxy, bool detected);
    }

    /// <summary>A control (a dialog's tab content) whose own tooltip proxy joins a manager while it is shown.</summary>
    public interface ITooltipProxy
    {
        void InitializeTooltipProxy(ITooltipManager tooltipManager);
        void ReleaseTooltipProxy();
    }

    /// <summary>Shows the tooltips of the controls registered with it.</summary>
    public class AdvancedTooltip : Component, ITooltipManager
    {
        private readonly ToolTip toolTip = new ToolTip();
        private readonly HashSet<Control> clients = new HashSet<Control>();

        public AdvancedTooltip(IContainer container)
        {
            container?.Add(this);
        }

        /// <summary>How long a tooltip stays, in milliseconds.</summary>
        public uint VisibilityTime
        {
            get { return (uint)toolTip.AutoPopDelay; }
            set { toolTip.AutoPopDelay = (int)Math.Min(value, int.MaxValue); }
        }

        public void SetAdvancedTooltipClientDetected(object client, bool detected)
        {
            var control = client as Control;
            if (control == null)
                return;
            if (detected && clients.Add(control))
                control.MouseEnter += Client_MouseEnter;
            else if (!detected && clients.Remove(control))
            {
                control.MouseEnter -= Client_MouseEnter;
                toolTip.SetToolTip(control, null);
            }
        }

        public void SetAdvancedTooltipProxyDetected(object proxy, bool detected)
        {
            var control = proxy as Control;
            if (control == null)
                return;
            foreach (Control child in control.Controls)
                SetAdvancedTooltipClientDetected(child, detected);
        }

        /// <summary>Lets a tab content's own proxy join this manager.</summary>
        public void RegisterTooltipClient(Control client)
        {
            (client as ITooltipProxy)?.InitializeTooltipProxy(this);
        }

        private void Client_MouseEnter(object sender, EventArgs e)
        {
            var control = (Control)sender;
            bool cut = TextRenderer.MeasureText(control.Text, control.Font).Width > control.ClientSize.Width;
            toolTip.SetToolTip(control, cut ? control.Text : null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                toolTip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Collects the clients and proxies of a tab content until it joins a manager, then passes them
    /// on (and again when it leaves).
    /// </summary>
    public class AdvancedTooltipProxy : Component, ITooltipManager
    {
        private readonly Dictionary<object, bool> clients = new Dictionary<object, bool>();
        private readonly Dictionary<object, bool> proxies = new Dictionary<object, bool>();
        private readonly List<ITooltipProxy> innerProxies = new List<ITooltipProxy>();
        private ITooltipManager manager;

        public AdvancedTooltipProxy(IContainer container)
        {
            container?.Add(this);
        }

        public void SetAdvancedTooltipClientDetected(object client, bool detected)
        {
            clients[client] = detected;
            manager?.SetAdvancedTooltipClientDetected(client, detected);
        }

        public void SetAdvancedTooltipProxyDetected(object proxy, bool detected)
        {
            proxies[proxy] = detected;
            manager?.SetAdvancedTooltipProxyDetected(proxy, detected);
        }

        public void RegisterTooltipClient(Control client)
        {
            var inner = client as ITooltipProxy;
            if (inner == null)
                return;
            innerProxies.Add(inner);
            if (manager != null)
                inner.InitializeTooltipProxy(manager);
        }

        public void InitializeTooltipProxy(ITooltipManager tooltipManager)
        {
            manager = tooltipManager;
            foreach (var client in clients)
                manager.SetAdvancedTooltipClientDetected(client.Key, client.Value);
            foreach (var proxy in proxies)
                manager.SetAdvancedTooltipProxyDetected(proxy.Key, proxy.Value);
            foreach (ITooltipProxy inner in innerProxies)
                inner.InitializeTooltipProxy(manager);
        }

        public void ReleaseTooltipProxy()
        {
            if (manager == null)
                return;
            foreach (ITooltipProxy inner in innerProxies)
                inner.ReleaseTooltipProxy();
            foreach (object client in clients.Keys)
                manager.SetAdvancedTooltipClientDetected(client, false);
            foreach (object proxy in proxies.Keys)
                manager.SetAdvancedTooltipProxyDetected(proxy, false);
            manager = null;
        }
    }
}
