using System.Collections.Generic;

namespace LADRlib
{
    /// <summary>
    /// Generic tree node that holds one value, a parent link and a list of children. The root node
    /// has a null parent.
    /// </summary>
    public class TreeNode<DataType>
    {
        /// <summary>
        /// The data associated with this node
        /// </summary>
        public DataType Data { get; set; }

        /// <summary>
        /// Parent node of this node
        /// </summary>
        public TreeNode<DataType> ParentNode { get; set; }

        /// <summary>
        /// List of children nodes for this node.
        /// </summary>
        public List<TreeNode<DataType>> ChildrenNodes { get; set; }

        public TreeNode()
        {
            Data = default(DataType);
            ParentNode = null;
            ChildrenNodes = new List<TreeNode<DataType>>();
        }

        /// <summary>
        /// Sets the child's parent to this node before adding it. A node that is added twice
        /// appears twice in the list. Returns the same child so calls can be chained.
        /// </summary>
        public TreeNode<DataType> AddChildNode(TreeNode<DataType> aTreeNode)
        {
            aTreeNode.ParentNode = this;

            ChildrenNodes.Add(aTreeNode);

            return aTreeNode;
        }
    }//class TreeNode
}//Namespace
