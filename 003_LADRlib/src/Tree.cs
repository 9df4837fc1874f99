using System.Collections;
using System.Collections.Generic;

namespace LADRlib
{
    /// <summary>
    /// Tree that enumerates its nodes breadth first from RootNode. An empty tree, where RootNode is
    /// null, yields nothing.
    /// </summary>
    public class Tree<DataType> : IEnumerable<TreeNode<DataType>>
    {
        /// <summary>
        /// Root node of the tree.
        /// </summary>
        public TreeNode<DataType> RootNode { get; set; }

        public Tree()
        {
            RootNode = null;
        }

        public IEnumerator<TreeNode<DataType>> GetEnumerator()
        {
            // A null root ends the iteration at once with no exception.
            if (RootNode != null)
            {
                //Start by reviewing the children of the root node.
                Queue<TreeNode<DataType>> NodesToChecked = new Queue<TreeNode<DataType>>();
                NodesToChecked.Enqueue(RootNode);
                // Nodes are yielded level by level, so a parent always comes before its children.
                // A node that is its own ancestor would make this loop run forever.
                while (NodesToChecked.Count != 0)
                {
                    var currentNode = NodesToChecked.Dequeue();
                    // Children are queued only after the caller has received the node, so changes
                    // made to ChildrenNodes during the yield take effect.
                    yield return currentNode;

                    //Add children nodes to the queue.
                    foreach (var childNode in currentNode.ChildrenNodes)
                    {
                        NodesToChecked.Enqueue(childNode);
                    }
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }//class Tree
}//Namespace
