/*
 * Builds a picker for a QuickBooks class tier. Construction opens a session on the local company
 * file, fetches active classes (ListID and FullName), shows them as a hierarchy in the left tree
 * and fills the combo box with one entry per tier depth. Choosing an entry lists that depth's
 * classes in the right tree and enables Next. Callers read ShouldShow, HasClasses, the file names
 * and GetTierItems after construction, since Start runs inside the constructor.
 */
namespace DormeRa.SyncClient.QuickBooksWorkflow
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Windows.Forms;
	using System.Xml.Linq;
	using System.Xml.XPath;
	using AutoMapper;
	using Infragistics.Win.UltraWinTree;
	using NLog;
	using NLog.Targets;
	using DormeRa.SyncClient.QuickBooks;
	using DormeRa.SyncService.Shared.GenericQueries;
	using DormeRa.SyncService.Shared.Quickbooks.Models;
	using DormeRa.SyncService.Shared.Quickbooks.Utility;
	using MelreNex.CyleBex.Shared.SharedExtensions;

	public partial class SelectTierForm : Form
	{
		private IList<ClassModel> _classModels;
		private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

		public string CurrentFileName { get; private set; }
		public string CurrentFullFileName { get; private set; }
		/// <summary>
		/// Becomes false only when every class is at depth zero; then the single tier is
		/// preselected and DialogResult is already OK.
		/// </summary>
		public bool ShouldShow { get; private set; }
		public SelectTierForm()
		{
			InitializeComponent();
			Start();
		}
        private void Start()
        {
            ShouldShow = true;
            XDocument document;

            // The connection and session are disposed before any tree building; only the response
            // document and file names are kept.
            using (var qbConnection = QbConnection.GetConnection(Logger, false, QBXMLRPConnectionType.localQBD))
            {
                using (var session = qbConnection.BeginSession(null, QBFileMode.qbFileOpenDoNotCare))
                {
                    var request = new Qbxml(new XElement("ClassQueryRq",
                        new XElement("ActiveStatus", "ActiveOnly"),
                        new XElement("IncludeRetElement", "ListID"),
                        new XElement("IncludeRetElement", "FullName")
                        ));

                    document = session.ProcessRequest(request, 5);

                    // Turns a full path such as C:\Books\Shop.qbw into Shop.qbw.
                    CurrentFileName = Path.GetFileName(session.GetCurrentCompanyFilename());
                    CurrentFullFileName = session.GetCurrentCompanyFilename();
                }
            }

            _classModels = GetClassModels(document);
            // With no classes the combo box stays empty, so Next never enables; HasClasses reports
            // this case.
            if (_classModels.Count == 0)
            {
                return;
            }

            CreateTiers(_classModels);

            var maxDepth = _classModels.Max(x => x.TierDepth());

            // Entries are 1-based: a maximum depth of 2 adds 1, 2 and 3, and GetTierItems
            // subtracts 1 to get the depth back.
            for (var i = 0; i <= maxDepth; i++)
            {
                comboBox1.Items.Add(i + 1);
            }

            if(maxDepth == 0)
            {
                // This fires comboBox1_SelectedIndexChanged, which fills ultraTree2 and enables
                // Next.
                comboBox1.SelectedIndex = 0;
                ShouldShow = false;
                DialogResult = DialogResult.OK;
            }
        }
		private void CreateTiers(IEnumerable<ClassModel> classModels)
		{
			// Children attach only to nodes already in the tree, so a parent must come before its
			// children in the response; a child whose parent is not found is left out.
			foreach (var classModel in classModels)
			{
				AddNode(classModel);
			}
		}
		private void AddNode(ClassModel classModel)
		{
            // The key is the ListID and the Tag is the full name; FindParent compares the Tag with
            // the child's parent name.
            var node = new UltraTreeNode(classModel.ListId, classModel.StrippedName()) { Tag = classModel.FullName }; ;
            if (classModel.TierDepth() == 0)
			{
				ultraTree1.Nodes.Add(node);
				ultraTree1.ExpandAll();
			}
			else
			{
				string parentKey = null;
				foreach (var rootNode in ultraTree1.Nodes)
				{
					parentKey = FindParent(rootNode, classModel.ParentName());
					if (parentKey != null)
						break;
				}

				if (parentKey != null)
				{
					var parent = ultraTree1.GetNodeByKey(parentKey);
					parent.Nodes.Add(node);
					parent.ExpandAll();
				}

			}
		}
		/// <summary>
		/// Searches depth-first, children before the node itself, and returns the key of the first
		/// node whose Tag equals parentName, or null.
		/// </summary>
		private static string FindParent(UltraTreeNode node, string parentName)
		{
			if (node.Nodes.Count > 0)
			{
				foreach (UltraTreeNode element in node.Nodes)
				{
					var parent = FindParent(element, parentName);
					if (parent != null)
						return parent;
				}
			}

			if (node.Tag.ToString().Equals(parentName))
				return node.Key;

			return null;
		}
		private static IList<ClassModel> GetClassModels(XDocument qbxmlResponse)
        {
            return qbxmlResponse.XPathSelectElements("//QBXML/QBXMLMsgsRs/ClassQueryRs/ClassRet")
                   .Select(x => new ClassModel()
                   {
                       FullName = x.ElementValue("FullName"),
                       ListId = x.ElementValue("ListID")
                   }).ToArray();
        }
		private void SaveButton_Click(object sender, EventArgs e)
		{
			if (comboBox1.SelectedIndex >= 0)
			{
				DialogResult = DialogResult.OK;
			}
		}
		public IList<ClassModel> GetTierItems()
		{
			// This selection fires comboBox1_SelectedIndexChanged, which calls this method again
			// once an item is selected; on an empty combo box the assignment throws.
			if (comboBox1.SelectedItem == null)
			{
				comboBox1.SelectedIndex = 0;
			}

			var depth = Convert.ToInt32(comboBox1.SelectedItem.ToString()) - 1;

			return _classModels.Where(x => x.TierDepth() == depth).ToArray();
		}
		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{
			var model = GetTierItems();
			ultraTree2.Nodes.Clear();

			foreach (var item in model)
			{
				ultraTree2.Nodes.Add(item.ListId, item.StrippedName());
			}

			if (comboBox1.SelectedIndex >= 0)
			{
				SaveButton.Enabled = true;
			}
		}

		public bool HasClasses()
		{
			return _classModels.Any();
		}
		/// <summary>
		/// Selects the tier of the first class, in response order, whose full name equals any
		/// location's class name; the index equals the depth because item N stands for depth N-1.
		/// </summary>
		public bool SetTierToAnExistingClass(IList<LocationForClass> locations)
		{
			foreach (var classModel in _classModels)
			{
				var found = locations.Any(location => Equals(location.ClassName.ToNullSafeString(), classModel.FullName.ToNullSafeString()));
				if (found)
				{
					comboBox1.SelectedIndex = classModel.TierDepth();
					return true;
				}
			}

			return false;
		}
	}
}
