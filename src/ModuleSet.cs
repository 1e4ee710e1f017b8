/// <summary>
/// Groups one reference to each module in public fields so they travel as a single object; each
/// field stays null until assigned.
/// </summary>
public class ModuleSet {
    public TransportModule Transport;
    public ProtocolModule Protocol;
    public SessionModule Session;
    public InkMonitor Channel;
    public MonitorModule Monitor;
    public MediaTray Recorder;
    public ParserModule Parser;
    public SamplerModule Sampler;
    public RuntimeOptions Updater;
}
