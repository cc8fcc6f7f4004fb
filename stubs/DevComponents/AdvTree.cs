// Stand-in for DevComponents.AdvTree (DotNetBar's advanced tree control), written on top of the
// Windows Forms TreeView with only the members FENRERA uses.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.AdvTree
{
	/// <summary>
	/// Handles an event about a node that the handler may cancel.
	/// </summary>
	public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);

	/// <summary>
	/// Handles an event about a node.
	/// </summary>
	public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);

	/// <summary>
	/// Handles a mouse event on a node.
	/// </summary>
	public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

	/// <summary>
	/// Names the node of an event.
	/// </summary>
	public class AdvTreeNodeEventArgs : EventArgs
	{
		/// <summary>
		/// The node the event is about.
		/// </summary>
		public Node Node;

		public AdvTreeNodeEventArgs(Node node)
		{
			Node = node;
		}
	}

	/// <summary>
	/// Names the node of an event and lets the handler cancel it.
	/// </summary>
	public class AdvTreeNodeCancelEventArgs : AdvTreeNodeEventArgs
	{
		/// <summary>
		/// Set true to stop the action.
		/// </summary>
		public bool Cancel;

		public AdvTreeNodeCancelEventArgs(Node node) : base(node)
		{
		}
	}

	/// <summary>
	/// Names the node, button and position of a mouse event.
	/// </summary>
	public class TreeNodeMouseEventArgs : MouseEventArgs
	{
		/// <summary>
		/// The node under the mouse.
		/// </summary>
		public Node Node;

		public TreeNodeMouseEventArgs(Node node, MouseButtons button, int clicks, int x, int y) : base(button, clicks, x, y, 0)
		{
			Node = node;
		}
	}

	/// <summary>
	/// Draws the lines between nodes; the TreeView underneath draws its own, so this only holds a place.
	/// </summary>
	public class NodeConnector
	{
	}

	/// <summary>
	/// One node of an AdvTree, shown through a TreeNode of the inner TreeView.
	/// </summary>
	public class Node
	{
		internal readonly TreeNode myTreeNode = new TreeNode();
		private readonly NodeCollection myNodes;

		public Node()
		{
			myTreeNode.Tag = this;
			myNodes = new NodeCollection(myTreeNode.Nodes, this);
		}

		/// <summary>
		/// The text shown for the node.
		/// </summary>
		public string Text
		{
			get { return myTreeNode.Text; }
			set { myTreeNode.Text = value; }
		}

		/// <summary>
		/// The node's name.
		/// </summary>
		public string Name
		{
			get { return myTreeNode.Name; }
			set { myTreeNode.Name = value; }
		}

		/// <summary>
		/// Data the program keeps with the node.
		/// </summary>
		public object Tag { get; set; }

		/// <summary>
		/// The menu shown when the node is clicked with the right button (a ContextMenuStrip).
		/// </summary>
		public object ContextMenu { get; set; }

		/// <summary>
		/// The child nodes.
		/// </summary>
		public NodeCollection Nodes
		{
			get { return myNodes; }
		}

		/// <summary>
		/// The node holding this one, or null for a top node.
		/// </summary>
		public Node Parent { get; internal set; }

		/// <summary>
		/// True while the children are shown.
		/// </summary>
		public bool Expanded
		{
			get { return myTreeNode.IsExpanded; }
		}

		/// <summary>
		/// Shows the children, raising the tree's BeforeExpand and AfterExpand events.
		/// </summary>
		public void Expand()
		{
			AdvTree tree = myTreeNode.TreeView == null ? null : myTreeNode.TreeView.Parent as AdvTree;
			if (tree != null)
			{
				tree.ExpandNode(this);
			}
			else
			{
				myTreeNode.Expand();
			}
		}
	}

	/// <summary>
	/// The child nodes of a node or the top nodes of a tree.
	/// </summary>
	public class NodeCollection
	{
		private readonly TreeNodeCollection myTreeNodes;
		private readonly Node myOwner;

		internal NodeCollection(TreeNodeCollection treeNodes, Node owner)
		{
			myTreeNodes = treeNodes;
			myOwner = owner;
		}

		/// <summary>
		/// The number of nodes.
		/// </summary>
		public int Count
		{
			get { return myTreeNodes.Count; }
		}

		/// <summary>
		/// The node at index.
		/// </summary>
		public Node this[int index]
		{
			get { return (Node)myTreeNodes[index].Tag; }
		}

		/// <summary>
		/// Adds node at the end and returns its index.
		/// </summary>
		public int Add(Node node)
		{
			node.Parent = myOwner;
			return myTreeNodes.Add(node.myTreeNode);
		}

		/// <summary>
		/// Removes node.
		/// </summary>
		public void Remove(Node node)
		{
			myTreeNodes.Remove(node.myTreeNode);
			node.Parent = null;
		}

		/// <summary>
		/// Removes every node.
		/// </summary>
		public void Clear()
		{
			myTreeNodes.Clear();
		}
	}

	/// <summary>
	/// A tree of nodes with expand events, double click, selection and a context menu for each node.
	/// </summary>
	public class AdvTree : Control
	{
		private readonly TreeView myTreeView = new TreeView();
		private readonly NodeCollection myNodes;
		private bool myExpanding;

		public AdvTree()
		{
			myTreeView.Dock = DockStyle.Fill;
			myTreeView.HideSelection = false;
			myTreeView.FullRowSelect = true;
			myTreeView.BeforeExpand += TreeView_BeforeExpand;
			myTreeView.AfterExpand += TreeView_AfterExpand;
			myTreeView.NodeMouseClick += TreeView_NodeMouseClick;
			myTreeView.NodeMouseDoubleClick += TreeView_NodeMouseDoubleClick;
			Controls.Add(myTreeView);
			myNodes = new NodeCollection(myTreeView.Nodes, null);
		}

		/// <summary>
		/// Raised before a node shows its children; the handler may cancel.
		/// </summary>
		public event AdvTreeNodeCancelEventHandler BeforeExpand;

		/// <summary>
		/// Raised after a node shows its children.
		/// </summary>
		public event AdvTreeNodeEventHandler AfterExpand;

		/// <summary>
		/// Raised when a node is double clicked.
		/// </summary>
		public event TreeNodeMouseEventHandler NodeDoubleClick;

		/// <summary>
		/// The top nodes.
		/// </summary>
		public NodeCollection Nodes
		{
			get { return myNodes; }
		}

		/// <summary>
		/// The highlighted node, or null.
		/// </summary>
		public Node SelectedNode
		{
			get { return myTreeView.SelectedNode == null ? null : (Node)myTreeView.SelectedNode.Tag; }
			set { myTreeView.SelectedNode = value == null ? null : value.myTreeNode; }
		}

		/// <summary>
		/// Expands node from code, raising the events once.
		/// </summary>
		internal void ExpandNode(Node node)
		{
			AdvTreeNodeCancelEventArgs before = new AdvTreeNodeCancelEventArgs(node);
			BeforeExpand?.Invoke(this, before);
			if (!before.Cancel)
			{
				myExpanding = true;
				try
				{
					node.myTreeNode.Expand();
				}
				finally
				{
					myExpanding = false;
				}
				AfterExpand?.Invoke(this, new AdvTreeNodeEventArgs(node));
			}
		}

		private void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			if (!myExpanding)
			{
				AdvTreeNodeCancelEventArgs before = new AdvTreeNodeCancelEventArgs((Node)e.Node.Tag);
				BeforeExpand?.Invoke(this, before);
				e.Cancel = before.Cancel;
			}
		}

		private void TreeView_AfterExpand(object sender, TreeViewEventArgs e)
		{
			if (!myExpanding)
			{
				AfterExpand?.Invoke(this, new AdvTreeNodeEventArgs((Node)e.Node.Tag));
			}
		}

		private void TreeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
			{
				myTreeView.SelectedNode = e.Node;
				ContextMenuStrip menu = ((Node)e.Node.Tag).ContextMenu as ContextMenuStrip;
				if (menu != null)
				{
					menu.Show(myTreeView, e.Location);
				}
			}
		}

		private void TreeView_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			NodeDoubleClick?.Invoke(this, new TreeNodeMouseEventArgs((Node)e.Node.Tag, e.Button, e.Clicks, e.X, e.Y));
		}
	}
}
