/*
 * Models one node of a tri-state checkbox tree, where true and false are chosen by the caller and
 * null marks a partly checked node. Setting NodeChecked pushes the value down through descendants
 * by writing their fields directly, then walks up through Parent and recomputes each ancestor from
 * its children. Only a node without a Parent raises CheckedChanged, so listeners attach to the
 * root and receive the node that was changed. Parent must be assigned by whoever builds the tree,
 * since adding to ChildrenNode does not set it.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace melmenex.ide.opcuaeditor.Model
{
    /// <summary>
    /// 체크윈도우의 체크박스 모델
    /// </summary>
    public class CheckTreeModel : INotifyPropertyChanged
    {

        /// <summary>
        /// Shared marker instance; a node whose ChildrenNode holds this exact object is skipped
        /// when values are pushed down, and Contains finds it by reference because Equals is not
        /// overridden here.
        /// </summary>
        private static readonly DummyCheckTreeViewModel DummyItem = new DummyCheckTreeViewModel();
        private string nodeName;
        /// <summary>
        /// Starts unchecked; null is reached only through upward recomputation, because the setter
        /// rejects it.
        /// </summary>
        private bool? nodeChecked = false;
        public CheckTreeModel Parent;
        private ObservableCollection<CheckTreeModel> childrenNode = new ObservableCollection<CheckTreeModel>();
        
        public CheckTreeModel()
        {
        }

        #region [Property]
        public object Tag { get; set; }
        public string NodeName
        {
            get {
                return nodeName; }
            set
            {
                nodeName = value;
                NotifyPropertyChanged("NodeName");
            }
        }
        public bool? NodeChecked
        {
            get
            {
                return nodeChecked;
            }
            set
            {
                // Callers may only choose true or false; the partial state belongs to the
                // propagation logic.
                if (value == null)
                    throw new ArgumentException("Cannot set to null directly", "value");
                if (nodeChecked == value)
                    return;

                nodeChecked = value;

                // Descendants are updated first, so handlers of the root's CheckedChanged, raised
                // at the end of the upward walk, see the whole subtree already changed.
                UpdateCheckedChildren();

                // the order!
                if (Parent != null)
                {
                    // This node goes in twice: first as the sender the root's event reports,
                    // second as the child the parent recomputes from.
                    Parent.UpdateCheckedSiblingsAndParent(this, this);
                }
                else
                    RaiseCheckedChanged(this);

                NotifyPropertyChanged("NodeChecked");

            }
        }
        public event EventHandler<CheckedChangedEventArgs> CheckedChanged;
        #endregion
        private void RaiseCheckedChanged(CheckTreeModel item)
        {
            var handler = CheckedChanged;
            if (handler != null)
            {
                // The event's sender is the changed node, while Value carries its NodeName rather
                // than the node itself.
                handler(item, new CheckedChangedEventArgs(item.NodeName, item.NodeChecked));
            }
        }

        private void UpdateCheckedChildren()
        {
            // Writes the field instead of the property, so descendants start no upward walks or
            // CheckedChanged events of their own, yet each still raises PropertyChanged.
            UpdateChildren(x => x.nodeChecked,
                          (x, val) => { x.nodeChecked = val; },
                          nodeChecked,
                          x => x.NotifyPropertyChanged("NodeChecked"));
        }

        /// <summary>
        /// Handles the change a of child node and evaluates the consequence on the siblings and the parent node
        /// </summary>
        /// <param name="child">Child whose value is changing</param>
        private void UpdateCheckedSiblingsAndParent(CheckTreeModel sender, CheckTreeModel child)
        {
            // The value passed is this parent's state before recomputation, and it is handed on
            // unchanged all the way up.
            UpdateSiblingsAndParent(child,
                                x => x.nodeChecked,

                                (x, val) => { x.nodeChecked = val; },
                                nodeChecked, 
                                x => x.NotifyPropertyChanged("NodeChecked"),
                                x => x.RaiseCheckedChanged(sender));
        }


        private void UpdateSiblingsAndParent(CheckTreeModel child,
                                        Func<CheckTreeModel, bool?> getter, Action<CheckTreeModel, bool?> setter,
                                        bool? value, Action<CheckTreeModel> notify, Action<CheckTreeModel> notifySender)
        {
            //Check if the values are different
            if (value != getter(child))
            {
                //If all siblings share the child's state the node takes it, otherwise the state is null i.e the partial check of the node
                bool? x = getter(child) != null ? ChildrenNode.All(child2 => getter(child2) == getter(child)) ? getter(child) : null : null;

                // x is the child's state when every child agrees, else null. Example: children A
                // false and B true, and A is set to true; this node held false, both children are
                // now true, so x is true and the node is set and notified. Had B stayed false, x
                // would be null.
                if (value != x)
                {
                    // Change the Parent's value
                    setter(this, x);

                    //Notify that the checked property has change
                    notify(this);     
                }
            }

            // Recurses with this node as the child, so each ancestor recomputes from its own
            // children; at the root the sender's event fires.
            if (Parent != null)
                Parent.UpdateSiblingsAndParent(this, getter, setter, value, notify, notifySender);
            //Notify the sender that ones of the node checkbox is changed to another sate
            else notifySender(this);
                
        }


        private void UpdateChildren(Func<CheckTreeModel, bool?> getter,Action<CheckTreeModel, bool?> setter, bool? value, Action<CheckTreeModel> notify)
        {
            // A null value has nothing to push down.
            if (value == null)
                return;

            if (ChildrenNode.Contains(DummyItem))
                return;

            // Children already holding the value are skipped along with their whole subtree.
            foreach (var child in ChildrenNode.Where(child => getter(child) != value))
            {

                setter(child, value);

                notify(child);

                // Depth-first, recursing once per tree level.
                child.UpdateChildren(getter, setter, value, notify);
               
            }


        }



        /// <summary>
        /// Raised when one of the properties of the View Model changes
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;


        /// <summary>
        /// Raises this object's PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">Name of the property which has changed.</param>
        protected void NotifyPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }


        public ObservableCollection<CheckTreeModel> ChildrenNode
        {
            get { return childrenNode; }
            set
            {
                // Replacing the collection neither recomputes this node's checked state nor sets
                // the new children's Parent.
                childrenNode = value;
                NotifyPropertyChanged("ChildrenNode");
            }
        }

        public string GetFullPath()
        {
            return GetFullPathRecursive(this);
        }

        private string GetFullPathRecursive( CheckTreeModel node)
        {
            if (node.Parent == null)
            {
                return node.NodeName;
            }
            else
            {
                // Example: root "Server", child "Objects", grandchild "Temp" gives
                // "Server/Objects/Temp"; recursion ends at the node without a Parent.
                return GetFullPathRecursive(node.Parent) + "/" + node.NodeName;
            }
        }

        public string FullPath
        {
            // Recomputed on each read, and no PropertyChanged is raised for it.
            get { return GetFullPath(); }
        }

        public class CheckedChangedEventArgs
        {
            public CheckedChangedEventArgs(object value, bool? isChecked)
            {
                Value = value;
                IsChecked = isChecked;
            }

            public object Value { get; private set; }
            public bool? IsChecked { get; private set; }
        }

        private class DummyCheckTreeViewModel : CheckTreeModel
        {
        }

    }



}
