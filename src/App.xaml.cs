using System.Windows;

namespace SolreDor
{
    public partial class App : Application
    {
    }
}
