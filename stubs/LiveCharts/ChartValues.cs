// Stands in for LiveCharts' ChartValues<T> (the chart library is not served): the values a chart
// series binds to, a collection that tells the chart of each point added, set or removed.
using System.Collections.ObjectModel;

namespace LiveCharts
{
    public class ChartValues<T> : ObservableCollection<T>
    {
    }
}
