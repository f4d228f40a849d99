// Stand-in for the Infragistics WinForms controls (a commercial library that no registry here serves).
// Only the types and members the DorraNex client (DormeRa.SyncClient) uses, built on plain WinForms.
// This file: UltraWinTabs, UltraWinTabControl, UltraWinTree.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinTabs
{
    /// <summary>
    /// Imitates the tab and tree controls on plain WinForms. UltraTabControl paints its own strip
    /// of tabs and records each tab's bounds so that a mouse click can select it. On every layout,
    /// font change or added control it sizes the selected tab's UltraTabPageControl child below the
    /// strip and hides every other child. Setting SelectedTab fires SelectedTabChanged, but
    /// AddRange picks the first tab without firing it, and BeginInit holds page layout back until
    /// the matching EndInit runs it. UltraTree and UltraTreeNode wrap TreeView and TreeNode, expose
    /// their nodes through TreeNodesCollection and key each node by its Name.
    /// </summary>
    public enum TabCloseButtonVisibility { Default, Never }

    public enum TabOrientation { Default, TopLeft }

    public enum TextOrientation { Default, Horizontal }
}

namespace Infragistics.Win.UltraWinTabControl
{
    public class UltraTab
    {
        private UltraTabPageControl _page;
        private string _text;

        public string Text
        {
            get => _text;
            set { _text = value; TabControl?.Invalidate(); }
        }

        public UltraTabPageControl TabPage
        {
            get => _page;
            set { _page = value; if (value != null) value.Tab = this; }
        }

        /// <summary>
        /// Both are only stored: this stub never draws a close button or lets a tab be dragged,
        /// whatever they hold, unlike Infragistics, where they allow closing and moving tabs.
        /// </summary>
        public DefaultableBoolean AllowClosing { get; set; }
        public DefaultableBoolean AllowMoving { get; set; }
        public TabCloseButtonVisibility CloseButtonVisibility { get; set; }

        internal UltraTabControl TabControl { get; set; }
        internal Rectangle Bounds { get; set; }
    }

    /// <summary>The page of controls shown while its tab is selected.</summary>
    public class UltraTabPageControl : Panel
    {
        public UltraTab Tab { get; internal set; }
    }

    /// <summary>Controls shown on every page (kept hidden: the client puts none on it).</summary>
    public class UltraTabSharedControlsPage : Panel
    {
    }

    public class UltraTabsCollection
    {
        internal readonly List<UltraTab> List = new List<UltraTab>();
        private readonly UltraTabControl _owner;

        internal UltraTabsCollection(UltraTabControl owner) => _owner = owner;

        public UltraTab this[int index] => List[index];

        public void AddRange(UltraTab[] tabs)
        {
            foreach (UltraTab tab in tabs)
            {
                tab.TabControl = _owner;
                List.Add(tab);
            }
            _owner.TabsChanged();
        }

    }

    public class SelectedTabChangedEventArgs : EventArgs
    {
        internal SelectedTabChangedEventArgs(UltraTab tab) => Tab = tab;

        public UltraTab Tab { get; }
    }

    public delegate void SelectedTabChangedEventHandler(object sender, SelectedTabChangedEventArgs e);

    /// <summary>A strip of tabs over the page of the selected tab; clicking a tab selects it.</summary>
    public class UltraTabControl : Control, ISupportInitialize
    {
        private UltraTab _selected;
        private int _init;

        public UltraTabControl()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            Tabs = new UltraTabsCollection(this);
        }

        public UltraTabsCollection Tabs { get; }

        public event SelectedTabChangedEventHandler SelectedTabChanged;

        public UltraTabSharedControlsPage SharedControlsPage { get; set; }
        /// <summary>
        /// Stored only: this stub shows no tooltips even when it is true, unlike Infragistics.
        /// </summary>
        public bool ShowToolTips { get; set; }
        public TabOrientation TabOrientation { get; set; }
        public TextOrientation TextOrientation { get; set; }
        public Size TabPadding { get; set; } = new Size(6, 3);
        public Color ImageTransparentColor { get; set; }

        public UltraTab SelectedTab
        {
            get => _selected;
            set
            {
                if (value == _selected || (value != null && value.TabControl != this))
                    return;
                _selected = value;
                ShowSelectedPage();
                OnSelectedTabChanged(new SelectedTabChangedEventArgs(value));
            }
        }

        private int StripHeight => Font.Height + 2 * TabPadding.Height + 4;

        private void OnSelectedTabChanged(SelectedTabChangedEventArgs e) => SelectedTabChanged?.Invoke(this, e);

        internal void TabsChanged()
        {
            if (_selected == null && Tabs.List.Count > 0)
                _selected = Tabs.List[0];
            ShowSelectedPage();
        }

        private void ShowSelectedPage()
        {
            if (_init > 0)
                return;
            var area = new Rectangle(1, StripHeight, Math.Max(0, Width - 2), Math.Max(0, Height - StripHeight - 1));
            foreach (Control child in Controls)
            {
                bool show = child is UltraTabPageControl page && page.Tab != null && page.Tab == _selected;
                if (show)
                    child.Bounds = area;
                child.Visible = show;
            }
            Invalidate();
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            ShowSelectedPage();
        }

        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            ShowSelectedPage();
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            ShowSelectedPage();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 2, height = StripHeight;
            foreach (UltraTab tab in Tabs.List)
            {
                int width = TextRenderer.MeasureText(tab.Text ?? "", Font).Width + 2 * TabPadding.Width;
                bool selected = tab == _selected;
                tab.Bounds = new Rectangle(x, selected ? 0 : 2, width, selected ? height : height - 2);
                using (var brush = new SolidBrush(selected ? SystemColors.Window : SystemColors.Control))
                    e.Graphics.FillRectangle(brush, tab.Bounds);
                e.Graphics.DrawRectangle(SystemPens.ControlDark, tab.Bounds.X, tab.Bounds.Y, tab.Bounds.Width, tab.Bounds.Height - (selected ? 0 : 1));
                TextRenderer.DrawText(e.Graphics, tab.Text ?? "", Font, tab.Bounds, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
                x += width;
            }
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, height - 1, Width - 1, Height - height);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            UltraTab hit = Tabs.List.FirstOrDefault(t => t.Bounds.Contains(e.Location));
            if (hit != null)
                SelectedTab = hit;
        }

        public void BeginInit() => _init++;

        public void EndInit()
        {
            _init--;
            TabsChanged();
        }
    }
}

namespace Infragistics.Win.UltraWinTree
{
    public enum SelectType { Default, SingleAutoDrag }

    public enum ShowExpansionIndicator { Default, CheckOnExpand }

    public enum ViewStyle { Default, Standard }

    public class Override
    {
        public SelectType SelectionType { get; set; }
        public ShowExpansionIndicator ShowExpansionIndicator { get; set; }
    }

    /// <summary>The child nodes of a tree or of a node.</summary>
    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly TreeNodeCollection _nodes;

        internal TreeNodesCollection(TreeNodeCollection nodes) => _nodes = nodes;

        public int Count => _nodes.Count;

        public UltraTreeNode Add(UltraTreeNode node)
        {
            _nodes.Add(node);
            return node;
        }

        public UltraTreeNode Add(string key, string text) => Add(new UltraTreeNode(key, text));

        public void Clear() => _nodes.Clear();

        public IEnumerator<UltraTreeNode> GetEnumerator() => _nodes.OfType<UltraTreeNode>().GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class UltraTreeNode : TreeNode
    {
        public UltraTreeNode(string key, string text) : base(text)
        {
            Name = key;
            Nodes = new TreeNodesCollection(base.Nodes);
        }

        public string Key => Name;

        public new TreeNodesCollection Nodes { get; }
    }

    public class UltraTree : TreeView, ISupportInitialize
    {
        private Appearance _appearance;

        public UltraTree()
        {
            Nodes = new TreeNodesCollection(base.Nodes);
            HideSelection = false;
        }

        public new TreeNodesCollection Nodes { get; }

        public Override Override { get; set; } = new Override();

        public ViewStyle ViewStyle { get; set; }

        public Color NodeConnectorColor
        {
            get => LineColor;
            set => LineColor = value;
        }

        public Color ImageTransparentColor { get; set; }

        public Appearance Appearance
        {
            get => _appearance ?? (_appearance = new Appearance());
            set { _appearance = value; value?.ApplyTo(this); }
        }

        /// <summary>The node with this key anywhere in the tree, or null.</summary>
        public UltraTreeNode GetNodeByKey(string key) => base.Nodes.Find(key, true).OfType<UltraTreeNode>().FirstOrDefault();

        public void BeginInit() => BeginUpdate();

        public void EndInit() => EndUpdate();
    }
}
