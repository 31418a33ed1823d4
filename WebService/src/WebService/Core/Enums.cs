/*
 * Shared enumerations for the service: job states, sort direction, call outcome, length units,
 * combinable user rights and event kinds.
 */
using System;

namespace WebService.Core
{
    internal enum ServiceJobStatus
    {
        Created = 1,
        Uploaded = 2,
        Processing = 3,
        Processed = 4,
        Downloaded = 5,
        Error = 6,
        Expired = 7,
        Cancelled = 8,
        All = 100
    }

    internal enum SortInfoType
    {
        Asc = 0,
        Desc = 1
    }

    public enum StatusCode
    {
        Success = 0,
        Error = 1
    }

    public enum Unit
    {
        Inch = 0,
        Cm = 1,
        Mm = 2
    }

    /// <summary>
    /// Each right is a distinct power of two, so rights combine with bitwise OR; Connect |
    /// GetListOfOwnJobs gives 3, and None (0) has no bit set.
    /// </summary>
    [Flags]
    public enum WCFUserRights
    {
        None = 0,
        Connect = 1,
        GetListOfOwnJobs = 2,
        GetListOfAllJobs = 4,
        AllowStartStop = 8,
        AllowManageUsers = 16,
        AllowManagerProfiles = 32,
        AllowManageJobs = 64
    }

    public enum WSTEventType
    {
        Start = 0,
        Stop = 1,
        Status = 2
    }
}
