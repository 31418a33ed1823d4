/*
 * Declares a disposable plugin contract that exposes a read-only stationery path and display name,
 * plus parameterless Init and Configure calls.
 */
namespace renteBex.StationeryInterface
{
    using System;

    public interface IStationeryPlugin : IDisposable
    {
        string CurrentStationeryPath { get; }

        string CurrentStationeryDisplayName { get; }

        void Init();

        void Configure();
    }
}
