/// <summary>
/// Holds one instance per module; fields are public and may be null until assigned.
/// </summary>
public class ModuleSet {
    public Module2 Transport;
    public Module5 Protocol;
    public Module3 Session;
    public InkMonitor Channel;
    public Module6 Monitor;
    public MediaTray Recorder;
    public Module4 Parser;
    public Module Sampler;
    public RuntimeOptions Updater;
}
