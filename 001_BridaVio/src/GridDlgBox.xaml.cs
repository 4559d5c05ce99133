/*
 * Backs a dialog that lists discovered hosts. Each host is a DiscoverData row of text fields, and
 * the dialog exposes an observable collection of these rows, which raises change notifications as
 * rows are added or removed.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace BridaVio
{
    /// <summary>
    /// All values are strings, so ports and response times are kept exactly as given, with no
    /// parsing.
    /// </summary>
    public class DiscoverData
    {
        public string Hostname { get; set; }
        public string Description { get; set; }
        public string IP { get; set; }
        public string TcpPort { get; set; }
        public string Mac { get; set; }
        public string Vendor { get; set; }
        public string ResponseTime { get; set; }
        public string Status { get; set; }
    }

    public partial class GridDlgBox
    {
        private ObservableCollection<DiscoverData> _DiscoverCollection = new ObservableCollection<DiscoverData>();
        public ObservableCollection<DiscoverData> DiscoverCollection
        {
            get
            {
                // The getter rebuilds the collection whenever the field is null, so callers never
                // get null back.
                if (_DiscoverCollection == null)
                {
                    _DiscoverCollection = new ObservableCollection<DiscoverData>();
                }
                return _DiscoverCollection;
            }
        }
        public GridDlgBox()
        {
            this.Owner = System.Windows.Application.Current.MainWindow;
            InitializeComponent();
        }

        private void ButtonClose_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
