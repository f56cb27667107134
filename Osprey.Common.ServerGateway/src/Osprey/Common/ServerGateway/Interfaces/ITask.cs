/*
 * Contract for a unit of work with an id, owner, description, status and progress text: Schedule,
 * Execute, Cancel and Reset act on it, two events report changes, and CreateTaskInfo snapshots it.
 */
using System;
using System.ComponentModel;
using Osprey.Common.Interfaces.Services;
using Osprey.Common.DataContracts;

namespace Osprey.Common.ServerGateway.Interfaces
{
    public interface ITask
    {

        string Description { get; }
        string Id { get; }
        string OwnerId { get; }
        TaskStatus Status { get; }
        string Progress { get; }
        void Cancel();
        void Schedule();
        void Execute();
        void Reset();
        event Action<ITask> StatusChanged;
        event Action<ITask> ProgressChanged;
        string MeterSerialNumber { get; }
        TaskType TaskType { get; }
        string TaskTag { get; }
        TaskInfo CreateTaskInfo();
    }
}
