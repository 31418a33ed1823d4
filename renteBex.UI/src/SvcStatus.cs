/*
 * Declares the three states a service status can take, including Unknown.
 */
using System.ServiceProcess;

namespace renteBex.UI
{
    public enum SvcStatus { Unknown, Started, Stopped}

   
}
