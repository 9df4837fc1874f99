// Stands in for FastObjectListView of the ObjectListView library (namespace BrightIdeasSoftware): an
// ObjectListView in virtual mode, whose rows are built only when the list asks for them.
namespace BrightIdeasSoftware
{
    public class FastObjectListView : ObjectListView
    {
        public FastObjectListView()
        {
            VirtualMode = true;
        }
    }
}
