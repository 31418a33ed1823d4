/*
 * Folder monitoring modes and the callback that handles one file from a monitored folder.
 */
using System;
using System.Runtime.CompilerServices;

namespace ProcessingFramework
{
    public enum FolderMonitorType
    {
        FileBlocks,
        FileSystemEvents
    };
    public delegate void ParallelProcessingFunctionDelegate(FolderMonitor monitoredFolder, String filePath);
}
