// Stand-in for the Pridevex.ZWave.Enums library (not in the repo) that the InstallerTool (014) was
// linked against; the values follow the serial API where the controller reports them.
using System;

namespace Pridevex.ZWave.Enums
{
    /// <summary>Library type of the Z-Wave module, as the module reports it.</summary>
    public enum Libraries
    {
        NoLib = 0x00,
        ControllerStaticLib = 0x01,
        ControllerLib = 0x02,
        SlaveEnhanced = 0x03,
        SlaveLib = 0x04,
        InstallerLib = 0x05,
        SlaveRoutingLib = 0x06,
        ControllerBridgeLib = 0x07
    }

    /// <summary>Role of the controller in its network, read from its capabilities.</summary>
    [Flags]
    public enum ControllerRoles
    {
        None = 0x00,
        IsPrimary = 0x01,
        IsRealPrimary = 0x02,
        OnNetwork = 0x04,
        IsSecondary = 0x08,
        IsSuc = 0x10,
        NodeIdServerPresent = 0x20,
        IsNotSuc = 0x40
    }

    public enum LearnMode
    {
        Unknown = 0x00,
        Started = 0x01,
        Done = 0x06,
        Failed = 0x07,
        Deleted = 0x80,
        Timeout = 0x100
    }

    public enum ConnectionStatuses
    {
        Closed,
        Connected,
        Disconnected,
        Error
    }

    [Flags]
    public enum TransmitOptions
    {
        TransmitOptionNone = 0x00,
        TransmitOptionAcknowledge = 0x01,
        TransmitOptionLowPower = 0x02,
        TransmitOptionAutoRoute = 0x04,
        TransmitOptionNoRoute = 0x10
    }

    /// <summary>Transmit result of a frame, as the module reports it.</summary>
    public enum TransmitStatuses
    {
        CompleteOk = 0x00,
        CompleteNoAcknowledge = 0x01,
        CompleteFail = 0x02,
        CompleteNoRoute = 0x04,
        NoAcknowledge = 0x05,
        ResMissing = 0x06
    }

    public enum NodeStatuses
    {
        Unknown = 0x00,
        LearnReady = 0x01,
        NodeFound = 0x02,
        AddingRemovingSlave = 0x03,
        AddingRemovingController = 0x04,
        ProtocolDone = 0x05,
        Done = 0x06,
        Failed = 0x07
    }

    public enum RequestNeighborUpdateStatuses
    {
        None = 0x00,
        Started = 0x21,
        Done = 0x22,
        Failed = 0x23
    }

    /// <summary>What an application controller update tells about a node.</summary>
    public enum ApplicationControllerUpdateStatuses
    {
        SucIdChanged = 0x10,
        NodeRemoved = 0x20,
        NodeAdded = 0x40
    }
}
