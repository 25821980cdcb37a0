// Stand-in for WPF's System.Windows.Application, for running DalraRia's Conf under Mono in the
// tests: the current application and its property bag, nothing else.
using System.Collections;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public IDictionary Properties { get; } = new Hashtable();

        public Application()
        {
            Current = this;
        }
    }
}
