/*
 * Edits one radio channel's settings in a WinForms user control that shows only the fields the
 * active mode supports. The constructor picks a digital, analog or CompCH feature set from the
 * project. On Load, LoadTexts fills captions and option lists and UpdateLayout hides what the
 * feature sets do not offer. ApplyRadioSettings hands in the settings object and LoadSettings
 * copies its values into the controls, while the Validated event runs SaveSettings to copy them
 * back into the same object. Changing the channel type swaps the feature set, redraws, reloads and
 * raises the settings-changed event registered through AddSettingsChanged, while ProcessCmdKey and
 * the Validating handlers filter, clamp and normalize typed frequencies, offsets and subtones.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

/// <summary>
/// Every handler and helper reaches the child controls through the fields declared after
/// InitializeComponent, so InitializeComponent must run in the constructor before any other member
/// touches them.
/// </summary>
public sealed class ChannelSettingsPanel : UserControl
{
    /// <summary>
    /// Backing delegate for the settings-changed notification. It is changed only through the
    /// compare-and-swap loops in AddSettingsChanged and RemoveSettingsChanged and raised only by
    /// OnSettingsChanged after the channel type changes.
    /// </summary>
    private EventHandler<SettingsChangedEventArgs> settingsChanged;
    /// <summary>
    /// Source of the project, its radio model and its lists; apart from GetBandLimits, every use
    /// dereferences host.GetProject() and GetRadioModel() without a null check.
    /// </summary>
    private ChannelHost host;
    /// <summary>
    /// Feature set that governs the shared controls such as channel type, custom mode, bandwidth
    /// and frequencies; it points at one of the three sets below and is reassigned whenever the
    /// channel type combo changes.
    /// </summary>
    private IModeFeatures currentFeatures;
    /// <summary>
    /// The three feature sets are fetched from the project once in the constructor; visibility,
    /// loading and saving test their flags so that a control is shown, filled or written only when
    /// the relevant set reports it.
    /// </summary>
    private AttributeBase digitalFeatures;
    private AnalogModeFeatures analogFeatures;
    private CompChModeFeatures compChFeatures;
    /// <summary>
    /// Channel settings object being edited. It stays null until ApplyRadioSettings; SaveSettings
    /// returns early while it is null, but LoadSettings, the Load helpers and
    /// ChannelType_SelectedIndexChanged dereference it directly.
    /// </summary>
    private IdGenerator radioSettings;
    /// <summary>
    /// True while LoadTexts rebinds combo data sources; binding a new DataSource raises
    /// SelectedIndexChanged, and this flag makes the channel type and contact handlers ignore those
    /// programmatic changes.
    /// </summary>
    private bool isLoadingTexts;
    /// <summary>
    /// True for the duration of LoadSettings so the contact handler does not mark the project
    /// modified when values are pushed into the controls rather than picked by the user.
    /// </summary>
    private bool isApplyingSettings;
    /// <summary>
    /// Working copies of the receive and transmit frequencies. The Validating and offset handlers
    /// change these fields and the text boxes together; they reach the settings object only in
    /// SaveCommonValues, and only when the current feature set has the matching frequency.
    /// </summary>
    private decimal rxFrequency;
    private decimal txFrequency;
    /// <summary>
    /// Link source code derived from the selected link type: 0 for types 0 and 1, 1 for type 5, 2
    /// for type 6. Set only by LinkType_SelectedIndexChanged and written out by SaveDigitalValues.
    /// </summary>
    private int linkSource;
    /// <summary>
    /// Mode currently shown; it selects which visibility, load and save branches run. Set in the
    /// constructor and replaced when the user picks another channel type.
    /// </summary>
    private SignalMode channelMode;

    /// <summary>
    /// Only the value of the ref parameter is stored. The shared-control feature set follows the
    /// mode: Digital picks the digital set, Analog the analog set, and any other mode, SOS
    /// included, the CompCH set.
    /// </summary>
    internal ChannelSettingsPanel(SignalMode mode, ref ChannelHost channelHost)
    {
        this.host = channelHost;
        this.SetChannelMode(mode);
        this.compChFeatures = channelHost.GetProject().GetCompChFeatures();
        this.digitalFeatures = channelHost.GetProject().GetDigitalFeatures();
        this.analogFeatures = channelHost.GetProject().GetAnalogFeatures();

        if (this.GetChannelMode() == SignalMode.Digital)
            this.currentFeatures = this.digitalFeatures;
        else if (this.GetChannelMode() == SignalMode.Analog)
            this.currentFeatures = this.analogFeatures;
        else
            this.currentFeatures = this.compChFeatures;

        // Controls are created last, after the feature sets exist; the Load event wired in there
        // later calls LoadTexts and UpdateLayout, which read these sets.
        this.InitializeComponent();
    }

    /// <summary>
    /// Adds a handler without a lock: it reads the current delegate, builds the combined one and
    /// stores it only if no other thread replaced the field meanwhile, retrying otherwise. Adding a
    /// handler that is already present adds it again, so it would then run twice per notification.
    /// </summary>
    public void AddSettingsChanged(EventHandler<SettingsChangedEventArgs> handler)
    {
        EventHandler<SettingsChangedEventArgs> previous;
        EventHandler<SettingsChangedEventArgs> current = this.settingsChanged;

        do
        {
            previous = current;
            EventHandler<SettingsChangedEventArgs> combined = (EventHandler<SettingsChangedEventArgs>)Delegate.Combine(previous, handler);
            // CompareExchange returns what was in the field; if that differs from previous,
            // another thread changed the field and the loop rebuilds from the newer value.
            current = Interlocked.CompareExchange(ref this.settingsChanged, combined, previous);
        } while (current != previous);
    }

    /// <summary>
    /// Mirror of AddSettingsChanged using Delegate.Remove; removing a handler that was never added
    /// leaves the delegate unchanged, and removing the last one leaves the field null.
    /// </summary>
    public void RemoveSettingsChanged(EventHandler<SettingsChangedEventArgs> handler)
    {
        EventHandler<SettingsChangedEventArgs> previous;
        EventHandler<SettingsChangedEventArgs> current = this.settingsChanged;

        do
        {
            previous = current;
            EventHandler<SettingsChangedEventArgs> removed = (EventHandler<SettingsChangedEventArgs>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref this.settingsChanged, removed, previous);
        } while (current != previous);
    }

    /// <summary>
    /// Falls back to BandLimits.CreateDefault when the host, project or radio model is missing, so
    /// the offset and frequency handlers always have limits to compare against.
    /// </summary>
    private BandLimits GetBandLimits()
    {
        if (this.host == null || this.host.GetProject() == null || this.host.GetProject().GetRadioModel() == null)
            return BandLimits.CreateDefault();

        return this.host.GetProject().GetRadioModel().GetBandLimits();
    }

    /// <summary>
    /// Returns the stored reference, which SaveSettings updates in place when the panel is
    /// validated.
    /// </summary>
    internal IdGenerator GetRadioSettings()
    {
        return this.radioSettings;
    }

    /// <summary>
    /// Replaces the edited object and immediately refreshes the controls from it. If the control
    /// handle does not exist yet, LoadSettings returns without loading, and the Load event does not
    /// call it, so the controls stay unfilled until this is called again.
    /// </summary>
    internal void ApplyRadioSettings(IdGenerator settings)
    {
        this.radioSettings = settings;
        this.LoadSettings();
    }

    private SignalMode GetChannelMode()
    {
        return this.channelMode;
    }

    private void SetChannelMode(SignalMode mode)
    {
        this.channelMode = mode;
    }

    /// <summary>
    /// Runs once when the control first loads: captions and option lists must exist before
    /// UpdateLayout toggles visibility and before any value is selected in them.
    /// </summary>
    private void OnPanelLoad(Object sender, EventArgs e)
    {
        this.LoadTexts();
        this.UpdateLayout();
    }

    /// <summary>
    /// Validated fires after focus leaves the panel and validation passed; values are copied back
    /// into the settings object at that point, not on each edit.
    /// </summary>
    private void OnPanelValidated(Object sender, EventArgs e)
    {
        this.SaveSettings();
    }

    /// <summary>
    /// Fills captions and binds the fixed option lists of the combo boxes. It re-invokes itself on
    /// the UI thread when called from another thread and does nothing before the handle exists.
    /// Layout is suspended around the many text changes so the table is laid out once at the end.
    /// </summary>
    private void LoadTexts()
    {
        if (this.InvokeRequired)
        {
            // Invoke blocks the calling thread until the UI thread has run the method, so the
            // caller sees the texts loaded when it returns.
            MethodInvoker invoker = new MethodInvoker(this.LoadTexts);
            this.Invoke(invoker);
            return;
        }

        // Without a handle there is nothing to load into yet; the method returns without touching
        // any text.
        if (this.IsHandleCreated == false)
            return;

        // Set before any DataSource assignment: binding a list selects its first item and raises
        // SelectedIndexChanged, which ChannelType_SelectedIndexChanged and
        // Contact_SelectedIndexChanged ignore while this is true.
        this.isLoadingTexts = true;
        this.mainLayoutPanel.SuspendLayout();
        this.SuspendLayout();

        this.channelTypeLabel.Text = ResourceStrings.GetString(3663);
        this.bandwidthLabel.Text = ResourceStrings.GetString(4352);
        this.analogChoiceLabel.Text = ResourceStrings.GetString(4435);
        this.primaryLinkLabel.Text = ResourceStrings.GetString(4433);
        this.secondaryLinkLabel.Text = ResourceStrings.GetString(4434);
        this.preferredModeLabel.Text = ResourceStrings.GetString(4416);
        this.colorCodeLabel.Text = ResourceStrings.GetString(2325);
        this.analogModeLabel.Text = ResourceStrings.GetString(3618);
        this.txModeLabel.Text = ResourceStrings.GetString(4430);
        this.analogLevelLabel.Text = ResourceStrings.GetString(3635);
        this.commonOptionCheckBox.Text = ResourceStrings.GetString(6016);
        this.digitalOptionCheckBox.Text = ResourceStrings.GetString(7742);
        this.analogOptionCheckBox.Text = ResourceStrings.GetString(4359);
        this.rssiThresholdLabel.Text = ResourceStrings.GetString(4412);
        this.systemOptionCheckBox.Text = ResourceStrings.GetString(4443);
        this.digitalExtraOptionCheckBox.Text = ResourceStrings.GetString(3675);
        this.offsetLabel.Text = ResourceStrings.GetString(5915);
        this.applyOffsetButton.Text = ResourceStrings.GetString(5916);
        this.rxHeaderLabel.Text = ResourceStrings.GetString(4355);
        this.rxFrequencyLabel.Text = ResourceStrings.GetString(4356);
        this.rxSubtoneLabel.Text = ResourceStrings.GetString(3640);
        this.rxSubtoneModeLabel.Text = ResourceStrings.GetString(3664);
        this.toneActionLabel.Text = ResourceStrings.GetString(3646);
        this.txHeaderLabel.Text = ResourceStrings.GetString(4357);
        this.txFrequencyLabel.Text = ResourceStrings.GetString(4358);
        this.txSubtoneLabel.Text = ResourceStrings.GetString(3641);
        this.customModeLabel.Text = ResourceStrings.GetString(3605);
        this.customValueLabel.Text = ResourceStrings.GetString(4420);
        this.txSubtoneOptionCheckBox.Text = ResourceStrings.GetString(3651);
        this.txSubtoneModeLabel.Text = ResourceStrings.GetString(3665);
        this.contactLabel.Text = ResourceStrings.GetString(4362);

        // Each option list pairs an integer code with a caption; the save methods cast
        // SelectedValue to Int32, so the value side of these bindings must stay the integer.
        List<KeyValuePair<Int32, String>> typeOptions = new List<KeyValuePair<Int32, String>>();
        typeOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(1046)));
        typeOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(1047)));
        // The third type is offered only when the CompCH features report support; without it the
        // combo holds indices 0 and 1 only, and the index is later cast straight to SignalMode.
        if (this.compChFeatures.IsCompChSupported())
            typeOptions.Add(new KeyValuePair<Int32, String>(2, ResourceStrings.GetString(1048)));

        this.channelTypeComboBox.DataSource = typeOptions;
        this.channelTypeComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.channelTypeComboBox.ValueMember = ResourceStrings2.GetString(-231502907);

        List<KeyValuePair<Int32, String>> analogChoiceOptions = new List<KeyValuePair<Int32, String>>();
        // The analog choice list has a single entry, and both analog visibility methods keep this
        // combo hidden.
        analogChoiceOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(4454)));

        this.analogChoiceComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.analogChoiceComboBox.ValueMember = ResourceStrings2.GetString(-231502907);
        this.analogChoiceComboBox.DataSource = analogChoiceOptions;

        // This visibility is provisional: OnPanelLoad calls UpdateLayout right after, which
        // recomputes it from the active mode.
        this.primaryLinkLabel.Visible = this.primaryLinkComboBox.Visible = this.digitalFeatures.HasPrimaryLink();

        // Only the display and value members are set for the two link combos here; LoadSettings
        // supplies their lists because the content depends on the radio model's network support.
        this.primaryLinkComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.primaryLinkComboBox.ValueMember = ResourceStrings2.GetString(-231502907);

        this.secondaryLinkComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.secondaryLinkComboBox.ValueMember = ResourceStrings2.GetString(-231502907);

        // Preferred mode uses codes 0 and 1 with the same two captions as the first two channel
        // types; UpdateCommonVisibility selects 0 for a Digital settings mode and 1 for Analog.
        List<KeyValuePair<Int32, String>> preferredModeOptions = new List<KeyValuePair<Int32, String>>();
        preferredModeOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(1046)));
        preferredModeOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(1047)));

        this.preferredModeComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.preferredModeComboBox.ValueMember = ResourceStrings2.GetString(-231502907);
        this.preferredModeComboBox.DataSource = preferredModeOptions;

        List<KeyValuePair<Int32, String>> analogModeOptions = new List<KeyValuePair<Int32, String>>();
        analogModeOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings2.GetString(-231503951)));
        analogModeOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings2.GetString(-231503955)));

        this.analogModeComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.analogModeComboBox.ValueMember = ResourceStrings2.GetString(-231502907);
        this.analogModeComboBox.DataSource = analogModeOptions;

        List<KeyValuePair<Int32, String>> txModeOptions = new List<KeyValuePair<Int32, String>>();
        txModeOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(4366)));
        txModeOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(4367)));

        this.txModeComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.txModeComboBox.ValueMember = ResourceStrings2.GetString(-231502907);
        this.txModeComboBox.DataSource = txModeOptions;

        // The tone action codes 0 to 2 equal their indices, which matters because LoadAnalogValues
        // sets SelectedValue and then SelectedIndex from the same stored number, and the save
        // methods store SelectedIndex.
        List<KeyValuePair<Int32, String>> toneActionOptions = new List<KeyValuePair<Int32, String>>();
        toneActionOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(3647)));
        toneActionOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(3648)));
        toneActionOptions.Add(new KeyValuePair<Int32, String>(2, ResourceStrings.GetString(3649)));

        this.toneActionComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.toneActionComboBox.ValueMember = ResourceStrings2.GetString(-231502907);
        this.toneActionComboBox.DataSource = toneActionOptions;

        // Code 3 is the one CustomMode_SelectedIndexChanged treats as enabling the custom value
        // box; SaveCommonValues stores SelectedIndex, which equals the code because the list runs
        // 0 to 3 in order.
        List<KeyValuePair<Int32, String>> customModeOptions = new List<KeyValuePair<Int32, String>>();
        customModeOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(3613)));
        customModeOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(3609)));
        customModeOptions.Add(new KeyValuePair<Int32, String>(2, ResourceStrings.GetString(3614)));
        customModeOptions.Add(new KeyValuePair<Int32, String>(3, ResourceStrings.GetString(6407)));

        this.customModeComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.customModeComboBox.ValueMember = ResourceStrings2.GetString(-231502907);
        this.customModeComboBox.DataSource = customModeOptions;

        // The receive and transmit subtone mode lists share their last two captions and differ
        // only in the first.
        List<KeyValuePair<Int32, String>> rxSubtoneModeOptions = new List<KeyValuePair<Int32, String>>();
        rxSubtoneModeOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(3666)));
        rxSubtoneModeOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(3668)));
        rxSubtoneModeOptions.Add(new KeyValuePair<Int32, String>(2, ResourceStrings.GetString(3669)));

        this.rxSubtoneModeComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.rxSubtoneModeComboBox.ValueMember = ResourceStrings2.GetString(-231502907);
        this.rxSubtoneModeComboBox.DataSource = rxSubtoneModeOptions;

        List<KeyValuePair<Int32, String>> txSubtoneModeOptions = new List<KeyValuePair<Int32, String>>();
        txSubtoneModeOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(3667)));
        txSubtoneModeOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(3668)));
        txSubtoneModeOptions.Add(new KeyValuePair<Int32, String>(2, ResourceStrings.GetString(3669)));

        this.txSubtoneModeComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.txSubtoneModeComboBox.ValueMember = ResourceStrings2.GetString(-231502907);
        this.txSubtoneModeComboBox.DataSource = txSubtoneModeOptions;

        // The link group box and the link enable check box receive the same caption.
        this.linkGroupBox.Text = ResourceStrings.GetString(1037);
        this.linkEnabledCheckBox.Text = ResourceStrings.GetString(1037);
        this.linkTypeLabel.Text = ResourceStrings.GetString(3683);
        this.linkTargetLabel.Text = ResourceStrings.GetString(4395);
        this.linkOptionACheckBox.Text = ResourceStrings.GetString(1078);
        this.linkOptionBCheckBox.Text = ResourceStrings.GetString(1079);

        // Cleared before layout resumes, so handlers fired by later user changes run normally.
        this.isLoadingTexts = false;
        this.mainLayoutPanel.ResumeLayout(false);
        this.mainLayoutPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Rebuilds the bandwidth list with codes 0 and 1 always and code 2 only for non-digital
    /// settings. Clearing DataSource first detaches the old list before the members are set; the
    /// caller passes whether the settings object's own mode is Digital.
    /// </summary>
    private void FillBandwidthOptions(Boolean isDigital)
    {
        this.bandwidthComboBox.DataSource = null;
        this.bandwidthComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        this.bandwidthComboBox.ValueMember = ResourceStrings2.GetString(-231502907);

        List<KeyValuePair<Int32, String>> options = new List<KeyValuePair<Int32, String>>();
        options.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(4385)));
        options.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(4386)));

        if (isDigital == false)
            options.Add(new KeyValuePair<Int32, String>(2, ResourceStrings.GetString(4390)));

        this.bandwidthComboBox.DataSource = options;
    }

    /// <summary>
    /// Recomputes visibility for the active mode. CompCH has its own method; any other mode runs
    /// both the analog and digital methods, each of which hides its controls unless the mode
    /// matches, so for Analog isDigital is false and every digital-only control is hidden.
    /// </summary>
    private void UpdateLayout()
    {
        this.mainLayoutPanel.SuspendLayout();
        this.SuspendLayout();

        this.UpdateCommonVisibility();

        if (this.GetChannelMode() == SignalMode.CompCH)
            this.UpdateCompChVisibility();
        else
        {
            this.UpdateAnalogVisibility();
            this.UpdateDigitalVisibility();
        }

        this.mainLayoutPanel.ResumeLayout(false);
        this.mainLayoutPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Shows or hides each shared label and editor as a pair according to currentFeatures; chained
    /// assignment gives both members of a pair the same flag.
    /// </summary>
    private void UpdateCommonVisibility()
    {
        this.channelTypeLabel.Visible = this.channelTypeComboBox.Visible = this.currentFeatures.HasChannelType();
        this.customModeLabel.Visible = this.customModeComboBox.Visible = this.currentFeatures.HasCustomMode();
        this.customValueLabel.Visible = ((Control)this.customValueUpDown).Visible = this.currentFeatures.HasCustomValue();
        this.txModeLabel.Visible = this.txModeComboBox.Visible = this.currentFeatures.HasTxMode();
        this.bandwidthLabel.Visible = this.bandwidthComboBox.Visible = this.currentFeatures.HasBandwidth();
        this.commonOptionCheckBox.Visible = this.currentFeatures.HasCommonOption();
        this.preferredModeLabel.Visible = this.preferredModeComboBox.Visible = this.currentFeatures.HasPreferredMode();

        // When settings are present, the preferred mode combo is preselected from the settings'
        // mode, Digital to 0 and Analog to 1, while other modes leave it as it is;
        // LoadCommonValues may later override this from the stored preferred mode.
        if (this.radioSettings != null)
        {
            if (this.radioSettings.GetMode() == SignalMode.Digital)
                this.preferredModeComboBox.SelectedValue = 0;
            else if (this.radioSettings.GetMode() == SignalMode.Analog)
                this.preferredModeComboBox.SelectedValue = 1;
        }

        this.rxFrequencyLabel.Visible = this.rxFrequencyTextBox.Visible = this.currentFeatures.HasRxFrequency();
        this.txFrequencyLabel.Visible = this.txFrequencyTextBox.Visible = this.currentFeatures.HasTxFrequency();
    }

    /// <summary>
    /// Digital-only controls are visible only when the digital feature set has them and the mode is
    /// Digital or CompCH.
    /// </summary>
    private void UpdateDigitalVisibility()
    {
        Boolean isDigital = this.GetChannelMode() == SignalMode.Digital || this.GetChannelMode() == SignalMode.CompCH;

        this.colorCodeLabel.Visible = ((Control)this.colorCodeUpDown).Visible = this.digitalFeatures.HasColorCode() & isDigital;
        this.primaryLinkLabel.Visible = this.primaryLinkComboBox.Visible = this.digitalFeatures.HasPrimaryLink() & isDigital;
        this.secondaryLinkLabel.Visible = this.secondaryLinkComboBox.Visible = this.digitalFeatures.HasSecondaryLink() & isDigital;
        this.rssiThresholdLabel.Visible = ((Control)this.rssiThresholdUpDown).Visible = this.digitalFeatures.HasRssiThreshold() & isDigital;
        this.digitalOptionCheckBox.Visible = this.digitalFeatures.HasDigitalOption() & isDigital;

        // The system option also needs the radio model to report one of the two system functions;
        // otherwise it is hidden whatever the feature set says.
        if (this.host.GetProject().GetRadioModel().GetFunctions().System8100Function || this.host.GetProject().GetRadioModel().GetFunctions().System8200Function)
            this.systemOptionCheckBox.Visible = this.digitalFeatures.HasSystemOption() & isDigital;
        else
            this.systemOptionCheckBox.Visible = false;

        // The caption switch runs even when the check box is hidden, so the text is ready if a
        // later layout shows it.
        if (this.digitalFeatures.UsesAlternateOptionText())
            this.systemOptionCheckBox.Text = ResourceStrings.GetString(4443);
        else
            this.systemOptionCheckBox.Text = ResourceStrings.GetString(4441);

        this.contactLabel.Visible = this.contactComboBox.Visible = this.digitalFeatures.HasContact() & isDigital;
        this.digitalExtraOptionCheckBox.Visible = this.digitalFeatures.HasDigitalExtraOption() & isDigital;
        // linkOptionBCheckBox is first tied to HasLinkGroup and then reassigned from
        // HasLinkOptionB at the end of the method; the later assignment is the one that stands.
        this.linkGroupBox.Visible = this.digitalFeatures.HasLinkGroup() & isDigital;
        this.linkOptionBCheckBox.Visible = this.digitalFeatures.HasLinkGroup() & isDigital;
        this.linkTypeLabel.Visible = this.linkTypeComboBox.Visible = this.digitalFeatures.HasLinkType() & isDigital;

        // The link type codes are 0, 1, 5 and 6; LinkType_SelectedIndexChanged maps each to a link
        // source and target list, so a new code needs a branch there too.
        if (this.digitalFeatures.HasLinkType() & isDigital)
        {
            List<KeyValuePair<Int32, String>> linkTypeOptions = new List<KeyValuePair<Int32, String>>();
            linkTypeOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(3691)));
            linkTypeOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(3692)));
            linkTypeOptions.Add(new KeyValuePair<Int32, String>(5, ResourceStrings.GetString(1076)));
            linkTypeOptions.Add(new KeyValuePair<Int32, String>(6, ResourceStrings.GetString(1077)));

            this.linkTypeComboBox.DataSource = linkTypeOptions;
            this.linkTypeComboBox.ValueMember = ResourceStrings2.GetString(-231502907);
            this.linkTypeComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
        }

        this.linkTargetLabel.Visible = this.linkTargetComboBox.Visible = this.digitalFeatures.HasLinkTarget() & isDigital;

        // The target combo starts bound to the radio model through the binding source;
        // LinkType_SelectedIndexChanged later repoints the same binding source to other lists and
        // resets it.
        if (this.digitalFeatures.HasLinkTarget() & isDigital)
        {
            this.linkTargetBindingSource.DataSource = this.host.GetProject().GetRadioModel();
            this.linkTargetComboBox.ValueMember = ResourceStrings2.GetString(-231503221);
            this.linkTargetComboBox.DisplayMember = ResourceStrings2.GetString(-231503591);
            this.linkTargetComboBox.DataSource = this.linkTargetBindingSource;
        }

        this.linkOptionACheckBox.Visible = this.digitalFeatures.HasLinkOptionA() & isDigital;
        this.linkOptionBCheckBox.Visible = this.digitalFeatures.HasLinkOptionB() & isDigital;
    }

    /// <summary>
    /// Same pattern as the digital method for analog-only controls, gated by Analog or CompCH; the
    /// analog choice pair is always hidden. When the analog set has subtones the rx and tx lists
    /// are refilled from its table.
    /// </summary>
    private void UpdateAnalogVisibility()
    {
        Boolean isAnalog = this.GetChannelMode() == SignalMode.Analog || this.GetChannelMode() == SignalMode.CompCH;

        this.analogLevelLabel.Visible = ((Control)this.analogLevelUpDown).Visible = this.analogFeatures.HasAnalogLevel() & isAnalog;
        this.analogModeLabel.Visible = this.analogModeComboBox.Visible = isAnalog & this.analogFeatures.HasAnalogMode();
        this.analogChoiceLabel.Visible = this.analogChoiceComboBox.Visible = false;
        this.analogOptionCheckBox.Visible = this.analogFeatures.HasAnalogOption() & isAnalog;
        this.rxSubtoneLabel.Visible = this.rxSubtoneComboBox.Visible = this.analogFeatures.HasSubtone() & isAnalog;
        this.toneActionLabel.Visible = this.toneActionComboBox.Visible = this.analogFeatures.HasToneAction() & isAnalog;
        this.rxSubtoneModeLabel.Visible = this.rxSubtoneModeComboBox.Visible = this.analogFeatures.HasSubtone() & isAnalog;
        this.txSubtoneLabel.Visible = this.txSubtoneComboBox.Visible = this.analogFeatures.HasSubtone() & isAnalog;
        this.txSubtoneOptionCheckBox.Visible = this.analogFeatures.HasTxSubtoneOption() & isAnalog;
        this.txSubtoneModeLabel.Visible = this.txSubtoneModeComboBox.Visible = this.analogFeatures.HasSubtone() & isAnalog;

        if (this.analogFeatures.HasSubtone() == false)
            return;

        // Items are cleared before refilling so repeated layouts, for example after switching
        // channel type, do not duplicate codes.
        this.rxSubtoneComboBox.Items.Clear();
        this.rxSubtoneComboBox.Items.AddRange(this.analogFeatures.GetSubtoneTable().GetCodes());
        this.txSubtoneComboBox.Items.Clear();
        this.txSubtoneComboBox.Items.AddRange(this.analogFeatures.GetSubtoneTable().GetCodes());

        // An editable DropDown lets users type codes outside the table when the table allows
        // customizing; otherwise DropDownList limits input to listed codes, and the Load methods
        // fall back when a stored code is not listed.
        if (this.analogFeatures.GetSubtoneTable().CustomizeEnable)
        {
            this.rxSubtoneComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            this.txSubtoneComboBox.DropDownStyle = ComboBoxStyle.DropDown;
        }
        else
        {
            this.rxSubtoneComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.txSubtoneComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }

    /// <summary>
    /// CompCH counterpart that takes each flag from the CompCH feature set alone with no mode test,
    /// since UpdateLayout calls it only in CompCH mode. The analog mode pair additionally requires
    /// IsAnalogModeEnabled.
    /// </summary>
    private void UpdateCompChVisibility()
    {
        this.colorCodeLabel.Visible = ((Control)this.colorCodeUpDown).Visible = this.compChFeatures.HasColorCode();
        this.primaryLinkLabel.Visible = this.primaryLinkComboBox.Visible = this.compChFeatures.HasPrimaryLink();
        this.secondaryLinkLabel.Visible = this.secondaryLinkComboBox.Visible = this.compChFeatures.HasSecondaryLink();
        this.rssiThresholdLabel.Visible = ((Control)this.rssiThresholdUpDown).Visible = this.compChFeatures.HasRssiThreshold();
        this.digitalOptionCheckBox.Visible = this.compChFeatures.HasDigitalOption();

        if (this.host.GetProject().GetRadioModel().GetFunctions().System8100Function || this.host.GetProject().GetRadioModel().GetFunctions().System8200Function)
            this.systemOptionCheckBox.Visible = this.compChFeatures.HasSystemOption();
        else
            this.systemOptionCheckBox.Visible = false;

        this.contactLabel.Visible = this.contactComboBox.Visible = this.compChFeatures.HasContact();
        this.analogLevelLabel.Visible = ((Control)this.analogLevelUpDown).Visible = this.compChFeatures.HasAnalogLevel();
        this.analogModeLabel.Visible = this.analogModeComboBox.Visible = this.compChFeatures.HasAnalogMode() & this.compChFeatures.IsAnalogModeEnabled();
        this.analogChoiceLabel.Visible = this.analogChoiceComboBox.Visible = false;
        this.analogOptionCheckBox.Visible = this.compChFeatures.HasAnalogOption();
        this.rxSubtoneLabel.Visible = this.rxSubtoneComboBox.Visible = this.compChFeatures.HasSubtone();
        this.toneActionLabel.Visible = this.toneActionComboBox.Visible = this.compChFeatures.HasToneAction();
        this.rxSubtoneModeLabel.Visible = this.rxSubtoneModeComboBox.Visible = this.compChFeatures.HasSubtone();
        this.txSubtoneLabel.Visible = this.txSubtoneComboBox.Visible = this.compChFeatures.HasSubtone();
        this.txSubtoneOptionCheckBox.Visible = this.compChFeatures.HasTxSubtoneOption();
        this.txSubtoneModeLabel.Visible = this.txSubtoneModeComboBox.Visible = this.compChFeatures.HasSubtone();

        if (this.compChFeatures.HasSubtone() == false)
            return;

        this.rxSubtoneComboBox.Items.Clear();
        this.rxSubtoneComboBox.Items.AddRange(this.compChFeatures.GetSubtoneTable().GetCodes());
        this.txSubtoneComboBox.Items.Clear();
        this.txSubtoneComboBox.Items.AddRange(this.compChFeatures.GetSubtoneTable().GetCodes());

        // Returning here skips the DropDownList assignments below, giving the same either-or
        // choice as the analog method.
        if (this.compChFeatures.GetSubtoneTable().CustomizeEnable)
        {
            this.rxSubtoneComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            this.txSubtoneComboBox.DropDownStyle = ComboBoxStyle.DropDown;
            return;
        }

        this.rxSubtoneComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
        this.txSubtoneComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
    }

    /// <summary>
    /// Pushes the values of radioSettings into the controls. Like LoadTexts it marshals to the UI
    /// thread and needs a created handle, and it expects radioSettings to be set. The link lists
    /// and bandwidth options are rebuilt first so the stored codes can be selected in them.
    /// </summary>
    private void LoadSettings()
    {
        if (this.InvokeRequired)
        {
            MethodInvoker invoker = new MethodInvoker(this.LoadSettings);
            this.Invoke(invoker);
            return;
        }

        if (this.IsHandleCreated == false)
            return;

        this.isApplyingSettings = true;

        // Network link choices need both the model's IP function and at least one network; with
        // zero networks the lists hold only code 0, so a stored code 1 cannot be selected and the
        // digital path falls back to index 0.
        Boolean hasNetwork = this.host.GetProject().GetRadioModel().GetFunctions().IPFunction && this.host.GetProject().GetRadioModel().GetNetworkCount() != 0;

        List<KeyValuePair<Int32, String>> primaryOptions = new List<KeyValuePair<Int32, String>>();
        primaryOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(4413)));
        if (hasNetwork)
            primaryOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(4414)));

        this.primaryLinkComboBox.DataSource = primaryOptions;

        List<KeyValuePair<Int32, String>> secondaryOptions = new List<KeyValuePair<Int32, String>>();
        secondaryOptions.Add(new KeyValuePair<Int32, String>(0, ResourceStrings.GetString(4413)));
        if (hasNetwork)
            secondaryOptions.Add(new KeyValuePair<Int32, String>(1, ResourceStrings.GetString(4414)));

        this.secondaryLinkComboBox.DataSource = secondaryOptions;

        // Bandwidth choices follow the settings object's mode, not channelMode.
        this.FillBandwidthOptions(this.radioSettings.GetMode() == SignalMode.Digital);
        this.LoadCommonValues();

        // SOS shares the digital value path here, while the constructor gave it the CompCH feature
        // set; any mode other than Digital, SOS or Analog uses the CompCH values.
        if (this.GetChannelMode() == SignalMode.Digital || this.GetChannelMode() == SignalMode.SOS)
            this.LoadDigitalValues();
        else if (this.GetChannelMode() == SignalMode.Analog)
            this.LoadAnalogValues();
        else
            this.LoadCompChValues();

        // Cleared only on normal completion; an exception in a Load helper leaves it true, and the
        // contact handler then keeps ignoring changes.
        this.isApplyingSettings = false;
    }

    /// <summary>
    /// Copies the shared values; each control is set only when currentFeatures has it.
    /// </summary>
    private void LoadCommonValues()
    {
        // The title is the settings name with one resource string replaced by another, the same
        // replacement SetTitleText applies.
        this.titleLabel.Text = this.radioSettings.GetName().Replace(ResourceStrings2.GetString(-231498056), ResourceStrings2.GetString(-231503961));

        // The mode's numeric value is used as the list index; a value past the last entry, for
        // example 2 when only two entries exist, makes SelectedIndex throw
        // ArgumentOutOfRangeException.
        if (this.currentFeatures.HasChannelType())
            this.channelTypeComboBox.SelectedIndex = Convert.ToInt32(this.radioSettings.GetMode());

        // Without the custom mode feature the stored custom mode is reset to 0, so loading changes
        // the settings object before anything is saved.
        if (this.currentFeatures.HasCustomMode())
            this.customModeComboBox.SelectedValue = this.radioSettings.GetCustomMode();
        else
            this.radioSettings.SetCustomMode(0);

        // The value uses UsesCustomValue while visibility uses HasCustomValue. A stored value
        // outside the box's 1 to 50 range makes the NumericUpDown Value setter throw instead of
        // clamping.
        if (this.currentFeatures.UsesCustomValue())
            ((NumericUpDown)this.customValueUpDown).Value = (Decimal)this.radioSettings.GetCustomValue();

        if (this.currentFeatures.HasTxMode())
            this.txModeComboBox.SelectedValue = this.radioSettings.GetTxMode();

        if (this.currentFeatures.HasBandwidth())
            this.bandwidthComboBox.SelectedValue = this.radioSettings.GetBandwidth();

        if (this.currentFeatures.HasCommonOption())
            this.commonOptionCheckBox.Checked = this.radioSettings.GetCommonOption();

        if (this.currentFeatures.HasPreferredMode())
            this.preferredModeComboBox.SelectedValue = this.radioSettings.GetPreferredMode();

        // The working frequency fields are refreshed from the settings so the Validating and
        // offset handlers start from the stored values.
        if (this.currentFeatures.HasRxFrequency())
        {
            this.rxFrequency = this.radioSettings.GetRxFrequency();
            this.rxFrequencyTextBox.Text = this.rxFrequency.ToString(ResourceStrings2.GetString(-231503984));
        }

        if (this.currentFeatures.HasTxFrequency())
        {
            this.txFrequency = this.radioSettings.GetTxFrequency();
            this.txFrequencyTextBox.Text = this.txFrequency.ToString(ResourceStrings2.GetString(-231503984));
        }

        // The offset comes from application-wide saved settings, not from the channel, so each
        // panel shows the same last saved offset.
        if (this.currentFeatures.HasFrequencyOffset())
        {
            Decimal offset = JALBETIX.TR8500.Properties.Settings.Default.FrequencyOffset;
            this.offsetTextBox.Text = offset.ToString(ResourceStrings2.GetString(-231503984));
        }
    }

    /// <summary>
    /// Loads digital-only values. Combos whose stored code may be missing from the current list
    /// fall back to their first item whenever the list is not empty, so SaveDigitalValues finds a
    /// selection to cast.
    /// </summary>
    private void LoadDigitalValues()
    {
        if (this.digitalFeatures.HasContact())
        {
            this.contactComboBox.DisplayMember = ResourceStrings2.GetString(-231502903);
            this.contactComboBox.ValueMember = ResourceStrings2.GetString(-231502907);
            // The contact list is rebound on each load, raising SelectedIndexChanged; when called
            // from LoadSettings, isApplyingSettings keeps that from marking the project modified.
            this.contactComboBox.DataSource = this.host.GetProject().GetRadioModel().GetContactList();
            this.contactComboBox.SelectedValue = this.radioSettings.GetContact();

            if (this.contactComboBox.SelectedValue == null && this.contactComboBox.Items.Count > 0)
                this.contactComboBox.SelectedIndex = 0;
        }

        if (this.digitalFeatures.HasColorCode())
            ((NumericUpDown)this.colorCodeUpDown).Value = (Decimal)this.radioSettings.GetColorCode();

        if (this.digitalFeatures.HasPrimaryLink())
        {
            this.primaryLinkComboBox.SelectedValue = this.radioSettings.GetPrimaryLink();

            if (this.primaryLinkComboBox.SelectedValue == null && this.primaryLinkComboBox.Items.Count > 0)
                this.primaryLinkComboBox.SelectedIndex = 0;
        }

        if (this.digitalFeatures.HasSecondaryLink())
        {
            this.secondaryLinkComboBox.SelectedValue = this.radioSettings.GetSecondaryLink();

            if (this.secondaryLinkComboBox.SelectedValue == null && this.secondaryLinkComboBox.Items.Count > 0)
                this.secondaryLinkComboBox.SelectedIndex = 0;
        }

        if (this.digitalFeatures.HasRssiThreshold())
            ((NumericUpDown)this.rssiThresholdUpDown).Value = (Decimal)this.radioSettings.GetRssiThreshold();

        if (this.digitalFeatures.HasDigitalOption())
            this.digitalOptionCheckBox.Checked = this.radioSettings.GetDigitalOption();

        if (this.digitalFeatures.HasSystemOption())
            this.systemOptionCheckBox.Checked = this.radioSettings.GetSystemOption();

        if (this.digitalFeatures.HasDigitalExtraOption())
            this.digitalExtraOptionCheckBox.Checked = this.radioSettings.GetDigitalExtraOption();

        if (this.digitalFeatures.HasLinkGroup())
        {
            // The whole link group is disabled when the radio model reports links unavailable, but
            // its values are still loaded.
            this.linkGroupBox.Enabled = this.host.GetProject().GetRadioModel().IsLinkAvailable();

            if (this.digitalFeatures.HasLinkEnabled())
            {
                this.linkEnabledCheckBox.Checked = this.radioSettings.GetLinkEnabled();
                // Setting Checked to its current value raises no CheckedChanged, so the handler is
                // called directly to sync the enabled state of the link controls.
                this.LinkEnabled_CheckedChanged(null, null);
            }

            if (this.digitalFeatures.HasLinkType())
            {
                this.linkTypeComboBox.SelectedValue = this.radioSettings.GetLinkType();

                if (this.linkTypeComboBox.SelectedValue == null && this.linkTypeComboBox.Items.Count > 0)
                    this.linkTypeComboBox.SelectedIndex = 0;

                // Called directly for the same reason; it also chooses the target list and selects
                // the stored target.
                this.LinkType_SelectedIndexChanged(null, null);
            }

            if (this.digitalFeatures.HasLinkOptionA())
                this.linkOptionACheckBox.Checked = this.radioSettings.GetLinkOptionA();

            if (this.digitalFeatures.HasLinkOptionB())
                this.linkOptionBCheckBox.Checked = this.radioSettings.GetLinkOptionB();
        }
    }

    /// <summary>
    /// Loads analog values. Tone action is set by value and again by index after the rx subtone,
    /// and the tx subtone mode is also set twice; in both cases the later assignment is what
    /// remains.
    /// </summary>
    private void LoadAnalogValues()
    {
        if (this.analogFeatures.HasAnalogMode())
            this.analogModeComboBox.SelectedIndex = this.radioSettings.GetAnalogMode();

        if (this.analogFeatures.HasAnalogChoice())
            this.analogChoiceComboBox.SelectedValue = this.radioSettings.GetAnalogChoice();

        if (this.analogFeatures.HasAnalogLevel())
            ((NumericUpDown)this.analogLevelUpDown).Value = (Decimal)this.radioSettings.GetAnalogLevel();

        if (this.analogFeatures.HasAnalogOption())
            this.analogOptionCheckBox.Checked = this.radioSettings.GetAnalogOption();

        if (this.analogFeatures.HasToneAction())
            this.toneActionComboBox.SelectedValue = this.radioSettings.GetToneAction();

        if (this.analogFeatures.HasTxSubtoneOption())
            this.txSubtoneOptionCheckBox.Checked = this.radioSettings.GetTxSubtoneOption();

        if (this.analogFeatures.HasSubtone())
        {
            // Editable lists show the table's normalized form of the stored code; fixed lists show
            // the stored code only when it is a listed item, and blank or unlisted codes show
            // Converter.NoneCode.
            if (this.analogFeatures.GetSubtoneTable().CustomizeEnable)
                this.rxSubtoneComboBox.Text = this.analogFeatures.GetSubtoneTable().Normalize(this.radioSettings.GetRxSubtone());
            else if (String.IsNullOrWhiteSpace(this.radioSettings.GetRxSubtone()) || this.rxSubtoneComboBox.Items.Contains(this.radioSettings.GetRxSubtone()) == false)
                this.rxSubtoneComboBox.Text = Converter.NoneCode;
            else
                this.rxSubtoneComboBox.Text = this.radioSettings.GetRxSubtone();

            this.rxSubtoneModeComboBox.SelectedIndex = this.radioSettings.GetRxSubtoneMode();
            // Tone action is enabled only when the rx subtone is not the none code, so this must
            // run after the rx text is set.
            this.UpdateToneActionEnabled();
        }

        if (this.analogFeatures.HasToneAction())
            this.toneActionComboBox.SelectedIndex = this.radioSettings.GetToneAction();

        if (this.analogFeatures.HasSubtone())
        {
            if (this.analogFeatures.GetSubtoneTable().CustomizeEnable)
                this.txSubtoneComboBox.Text = this.analogFeatures.GetSubtoneTable().Normalize(this.radioSettings.GetTxSubtone());
            else if (String.IsNullOrWhiteSpace(this.radioSettings.GetTxSubtone()) || this.txSubtoneComboBox.Items.Contains(this.radioSettings.GetTxSubtone()) == false)
                this.txSubtoneComboBox.Text = Converter.NoneCode;
            else
                this.txSubtoneComboBox.Text = this.radioSettings.GetTxSubtone();

            this.txSubtoneModeComboBox.SelectedIndex = this.radioSettings.GetTxSubtoneMode();
        }

        if (this.analogFeatures.HasTxSubtoneMode())
            this.txSubtoneModeComboBox.SelectedIndex = this.radioSettings.GetTxSubtoneMode();
    }

    /// <summary>
    /// CompCH loading. Unlike the analog path, an rx or tx subtone that is blank, unlisted or the
    /// none code is overwritten in the settings object with a fixed resource code before being
    /// shown, so loading changes the stored subtone.
    /// </summary>
    private void LoadCompChValues()
    {
        if (this.compChFeatures.HasColorCode())
            ((NumericUpDown)this.colorCodeUpDown).Value = (Decimal)this.radioSettings.GetColorCode();

        // Unlike the digital path, there is no fallback to index 0 for the link combos here.
        if (this.compChFeatures.HasPrimaryLink())
            this.primaryLinkComboBox.SelectedValue = this.radioSettings.GetPrimaryLink();

        if (this.compChFeatures.HasSecondaryLink())
            this.secondaryLinkComboBox.SelectedValue = this.radioSettings.GetSecondaryLink();

        if (this.compChFeatures.HasRssiThreshold())
            ((NumericUpDown)this.rssiThresholdUpDown).Value = (Decimal)this.radioSettings.GetRssiThreshold();

        if (this.compChFeatures.HasDigitalOption())
            this.digitalOptionCheckBox.Checked = this.radioSettings.GetDigitalOption();

        if (this.compChFeatures.HasAnalogMode())
            this.analogModeComboBox.SelectedIndex = this.radioSettings.GetAnalogMode();

        if (this.compChFeatures.HasAnalogChoice())
            this.analogChoiceComboBox.SelectedValue = this.radioSettings.GetAnalogChoice();

        if (this.compChFeatures.HasAnalogLevel())
            ((NumericUpDown)this.analogLevelUpDown).Value = (Decimal)this.radioSettings.GetAnalogLevel();

        if (this.compChFeatures.HasAnalogOption())
            this.analogOptionCheckBox.Checked = this.radioSettings.GetAnalogOption();

        if (this.compChFeatures.HasToneAction())
            this.toneActionComboBox.SelectedValue = this.radioSettings.GetToneAction();

        if (this.compChFeatures.HasTxSubtoneOption())
            this.txSubtoneOptionCheckBox.Checked = this.radioSettings.GetTxSubtoneOption();

        if (this.compChFeatures.HasSubtone())
        {
            if (this.compChFeatures.GetSubtoneTable().CustomizeEnable)
                this.rxSubtoneComboBox.Text = this.compChFeatures.GetSubtoneTable().Normalize(this.radioSettings.GetRxSubtone());
            else
            {
                if (String.IsNullOrWhiteSpace(this.radioSettings.GetRxSubtone()) || this.rxSubtoneComboBox.Items.Contains(this.radioSettings.GetRxSubtone()) == false || this.radioSettings.GetRxSubtone() == Converter.NoneCode)
                    this.radioSettings.SetRxSubtone(ResourceStrings2.GetString(-231503991));

                this.rxSubtoneComboBox.Text = this.radioSettings.GetRxSubtone();
            }

            this.rxSubtoneModeComboBox.SelectedIndex = this.radioSettings.GetRxSubtoneMode();
            this.UpdateToneActionEnabled();
        }

        if (this.compChFeatures.HasToneAction())
            this.toneActionComboBox.SelectedIndex = this.radioSettings.GetToneAction();

        if (this.compChFeatures.HasSubtone())
        {
            if (this.compChFeatures.GetSubtoneTable().CustomizeEnable)
                this.txSubtoneComboBox.Text = this.compChFeatures.GetSubtoneTable().Normalize(this.radioSettings.GetTxSubtone());
            else
            {
                if (String.IsNullOrWhiteSpace(this.radioSettings.GetTxSubtone()) || this.txSubtoneComboBox.Items.Contains(this.radioSettings.GetTxSubtone()) == false || this.radioSettings.GetTxSubtone() == Converter.NoneCode)
                    this.radioSettings.SetTxSubtone(ResourceStrings2.GetString(-231503991));

                this.txSubtoneComboBox.Text = this.radioSettings.GetTxSubtone();
            }

            this.txSubtoneModeComboBox.SelectedIndex = this.radioSettings.GetTxSubtoneMode();
        }

        if (this.compChFeatures.HasTxSubtoneMode())
            this.txSubtoneModeComboBox.SelectedIndex = this.radioSettings.GetTxSubtoneMode();
    }

    /// <summary>
    /// Copies controls back into radioSettings and does nothing while no settings object has been
    /// applied. The branch mirrors LoadSettings: Digital and SOS, then Analog, otherwise CompCH.
    /// </summary>
    private void SaveSettings()
    {
        if (this.radioSettings == null)
            return;

        this.SaveCommonValues();
        if (this.GetChannelMode() == SignalMode.Digital || this.GetChannelMode() == SignalMode.SOS)
            this.SaveDigitalValues();
        else if (this.GetChannelMode() == SignalMode.Analog)
            this.SaveAnalogValues();
        else
            this.SaveCompChValues();
    }

    /// <summary>
    /// Writes shared values; when a control is not offered, some fields are forced to values
    /// consistent with the mode instead of being left alone.
    /// </summary>
    private void SaveCommonValues()
    {
        // The channel type index is cast straight to SignalMode, so the list order must match the
        // enum's numeric values.
        if (this.currentFeatures.HasChannelType())
            this.radioSettings.SetMode((SignalMode)this.channelTypeComboBox.SelectedIndex);

        if (this.currentFeatures.HasCustomMode())
            this.radioSettings.SetCustomMode(this.customModeComboBox.SelectedIndex);

        if (this.currentFeatures.UsesCustomValue())
            this.radioSettings.SetCustomValue((Int32)((NumericUpDown)this.customValueUpDown).Value);

        // Casting a null SelectedValue to Int32 throws; only contact, link type and link target
        // are guarded with an is Int32 test.
        if (this.currentFeatures.HasTxMode())
            this.radioSettings.SetTxMode((Int32)this.txModeComboBox.SelectedValue);

        // Without the bandwidth control, analog channels get code 2 and other channels keep their
        // code unless it is above 1; for example a digital channel holding 2 is reset to 0, since
        // FillBandwidthOptions offers 2 only for non-digital settings.
        if (this.currentFeatures.HasBandwidth())
            this.radioSettings.SetBandwidth((Int32)this.bandwidthComboBox.SelectedValue);
        else if (this.radioSettings.GetMode() == SignalMode.Analog)
            this.radioSettings.SetBandwidth(2);
        else if (this.radioSettings.GetBandwidth() > 1)
            this.radioSettings.SetBandwidth(0);

        if (this.currentFeatures.HasCommonOption())
            this.radioSettings.SetCommonOption(this.commonOptionCheckBox.Checked);

        // Without the preferred mode control, the preferred mode follows the mode: Digital gives
        // 0, anything else 1.
        if (this.currentFeatures.HasPreferredMode())
            this.radioSettings.SetPreferredMode((Int32)this.preferredModeComboBox.SelectedValue);
        else if (this.radioSettings.GetMode() == SignalMode.Digital)
            this.radioSettings.SetPreferredMode(0);
        else
            this.radioSettings.SetPreferredMode(1);

        if (this.currentFeatures.HasRxFrequency())
            this.radioSettings.SetRxFrequency(this.rxFrequency);

        if (this.currentFeatures.HasTxFrequency())
            this.radioSettings.SetTxFrequency(this.txFrequency);

        // The offset is saved to application settings and persisted at once, but only when the
        // text parses; unparsable text keeps the previous saved offset.
        if (this.currentFeatures.HasFrequencyOffset())
        {
            Decimal offset = 0M;
            if (Decimal.TryParse(this.offsetTextBox.Text, out offset))
            {
                JALBETIX.TR8500.Properties.Settings.Default.FrequencyOffset = offset;
                JALBETIX.TR8500.Properties.Settings.Default.Save();
            }
        }
    }

    /// <summary>
    /// Writes digital values. linkSource is written whenever the link group exists, so it holds
    /// whatever LinkType_SelectedIndexChanged last computed, or 0 if it never ran.
    /// </summary>
    private void SaveDigitalValues()
    {
        if (this.digitalFeatures.HasContact() && this.contactComboBox.SelectedValue is Int32)
            this.radioSettings.SetContact((Int32)this.contactComboBox.SelectedValue);

        if (this.digitalFeatures.HasColorCode())
            this.radioSettings.SetColorCode((Int32)((NumericUpDown)this.colorCodeUpDown).Value);

        if (this.digitalFeatures.HasPrimaryLink())
            this.radioSettings.SetPrimaryLink((Int32)this.primaryLinkComboBox.SelectedValue);

        if (this.digitalFeatures.HasSecondaryLink())
            this.radioSettings.SetSecondaryLink((Int32)this.secondaryLinkComboBox.SelectedValue);

        if (this.digitalFeatures.HasRssiThreshold())
            this.radioSettings.SetRssiThreshold((Int32)((NumericUpDown)this.rssiThresholdUpDown).Value);

        if (this.digitalFeatures.HasDigitalOption())
            this.radioSettings.SetDigitalOption(this.digitalOptionCheckBox.Checked);

        if (this.digitalFeatures.HasSystemOption())
            this.radioSettings.SetSystemOption(this.systemOptionCheckBox.Checked);

        if (this.digitalFeatures.HasDigitalExtraOption())
            this.radioSettings.SetDigitalExtraOption(this.digitalExtraOptionCheckBox.Checked);

        if (this.digitalFeatures.HasLinkGroup())
        {
            this.radioSettings.SetLinkSource(this.linkSource);

            if (this.digitalFeatures.HasLinkEnabled())
                this.radioSettings.SetLinkEnabled(this.linkEnabledCheckBox.Checked);

            if (this.digitalFeatures.HasLinkType() && this.linkTypeComboBox.SelectedValue is Int32)
                this.radioSettings.SetLinkType((Int32)this.linkTypeComboBox.SelectedValue);

            if (this.digitalFeatures.HasLinkTarget() && this.linkTargetComboBox.SelectedValue is Int32)
                this.radioSettings.SetLinkTarget((Int32)this.linkTargetComboBox.SelectedValue);

            if (this.digitalFeatures.HasLinkOptionA())
                this.radioSettings.SetLinkOptionA(this.linkOptionACheckBox.Checked);

            if (this.digitalFeatures.HasLinkOptionB())
                this.radioSettings.SetLinkOptionB(this.linkOptionBCheckBox.Checked);
        }
    }

    private void SaveAnalogValues()
    {
        if (this.analogFeatures.HasAnalogMode())
            this.radioSettings.SetAnalogMode(this.analogModeComboBox.SelectedIndex);

        if (this.analogFeatures.HasAnalogChoice())
            this.radioSettings.SetAnalogChoice((Int32)this.analogChoiceComboBox.SelectedValue);

        if (this.analogFeatures.HasAnalogLevel())
            this.radioSettings.SetAnalogLevel((Int32)((NumericUpDown)this.analogLevelUpDown).Value);

        if (this.analogFeatures.HasAnalogOption())
            this.radioSettings.SetAnalogOption(this.analogOptionCheckBox.Checked);

        // The rx code is stored as text and also split by Converter.ParseCode into three integers
        // stored separately, so the text and its parts come from the same input.
        if (this.analogFeatures.HasSubtone())
        {
            this.radioSettings.SetRxSubtone(this.rxSubtoneComboBox.Text);
            IntTriplet rxParts = Converter.ParseCode(this.radioSettings.GetRxSubtone());
            this.radioSettings.SetRxSubtoneKind(rxParts.FirstValue);
            this.radioSettings.SetRxSubtoneValue(rxParts.SecondValue);
            this.radioSettings.SetRxSubtoneSuffix(rxParts.ThirdValue);
            this.radioSettings.SetRxSubtoneMode(this.rxSubtoneModeComboBox.SelectedIndex);
        }

        if (this.analogFeatures.HasToneAction())
            this.radioSettings.SetToneAction(this.toneActionComboBox.SelectedIndex);

        if (this.analogFeatures.HasSubtone())
        {
            this.radioSettings.SetTxSubtone(this.txSubtoneComboBox.Text);
            IntTriplet txParts = Converter.ParseCode(this.radioSettings.GetTxSubtone());
            this.radioSettings.SetTxSubtoneKind(txParts.FirstValue);
            this.radioSettings.SetTxSubtoneValue(txParts.SecondValue);
            this.radioSettings.SetTxSubtoneSuffix(txParts.ThirdValue);
        }

        // The tx subtone mode is saved only together with the tx subtone option, while the rx mode
        // is saved with the rx subtone.
        if (this.analogFeatures.HasTxSubtoneOption())
        {
            this.radioSettings.SetTxSubtoneOption(this.txSubtoneOptionCheckBox.Checked);
            this.radioSettings.SetTxSubtoneMode(this.txSubtoneModeComboBox.SelectedIndex);
        }
    }

    /// <summary>
    /// CompCH save. Its flags come from the digital and analog feature sets rather than the CompCH
    /// set used for loading, and the primary and secondary links are written as 0 instead of the
    /// combos' values.
    /// </summary>
    private void SaveCompChValues()
    {
        if (this.digitalFeatures.HasColorCode())
            this.radioSettings.SetColorCode((Int32)((NumericUpDown)this.colorCodeUpDown).Value);

        if (this.digitalFeatures.HasPrimaryLink())
            this.radioSettings.SetPrimaryLink(0);

        if (this.digitalFeatures.HasSecondaryLink())
            this.radioSettings.SetSecondaryLink(0);

        if (this.digitalFeatures.HasRssiThreshold())
            this.radioSettings.SetRssiThreshold((Int32)((NumericUpDown)this.rssiThresholdUpDown).Value);

        if (this.digitalFeatures.HasDigitalOption())
            this.radioSettings.SetDigitalOption(this.digitalOptionCheckBox.Checked);

        if (this.analogFeatures.HasAnalogMode())
            this.radioSettings.SetAnalogMode(this.analogModeComboBox.SelectedIndex);

        if (this.analogFeatures.HasAnalogChoice())
            this.radioSettings.SetAnalogChoice((Int32)this.analogChoiceComboBox.SelectedValue);

        if (this.analogFeatures.HasAnalogLevel())
            this.radioSettings.SetAnalogLevel((Int32)((NumericUpDown)this.analogLevelUpDown).Value);

        if (this.analogFeatures.HasAnalogOption())
            this.radioSettings.SetAnalogOption(this.analogOptionCheckBox.Checked);

        if (this.analogFeatures.HasSubtone())
        {
            this.radioSettings.SetRxSubtone(this.rxSubtoneComboBox.Text);
            IntTriplet rxParts = Converter.ParseCode(this.radioSettings.GetRxSubtone());
            this.radioSettings.SetRxSubtoneKind(rxParts.FirstValue);
            this.radioSettings.SetRxSubtoneValue(rxParts.SecondValue);
            this.radioSettings.SetRxSubtoneSuffix(rxParts.ThirdValue);
            this.radioSettings.SetRxSubtoneMode(this.rxSubtoneModeComboBox.SelectedIndex);
        }

        if (this.analogFeatures.HasToneAction())
            this.radioSettings.SetToneAction(this.toneActionComboBox.SelectedIndex);

        if (this.analogFeatures.HasSubtone())
        {
            this.radioSettings.SetTxSubtone(this.txSubtoneComboBox.Text);
            IntTriplet txParts = Converter.ParseCode(this.radioSettings.GetTxSubtone());
            this.radioSettings.SetTxSubtoneKind(txParts.FirstValue);
            this.radioSettings.SetTxSubtoneValue(txParts.SecondValue);
            this.radioSettings.SetTxSubtoneSuffix(txParts.ThirdValue);
        }

        if (this.analogFeatures.HasTxSubtoneOption())
        {
            this.radioSettings.SetTxSubtoneOption(this.txSubtoneOptionCheckBox.Checked);
            this.radioSettings.SetTxSubtoneMode(this.txSubtoneModeComboBox.SelectedIndex);
        }
    }

    /// <summary>
    /// Runs on both selection and text changes of the rx subtone, so typing into an editable list
    /// updates state per keystroke. The subtone mode combo is usable only for codes Converter
    /// classifies as digital.
    /// </summary>
    private void RxSubtone_Changed(Object sender, EventArgs e)
    {
        this.UpdateToneActionEnabled();
        if (Converter.IsDigitalCode(this.rxSubtoneComboBox.Text))
        {
            this.rxSubtoneModeComboBox.Enabled = true;
            return;
        }

        this.rxSubtoneModeComboBox.Enabled = false;
    }

    private void TxSubtone_Changed(Object sender, EventArgs e)
    {
        if (Converter.IsDigitalCode(this.txSubtoneComboBox.Text))
        {
            this.txSubtoneModeComboBox.Enabled = true;
            return;
        }

        this.txSubtoneModeComboBox.Enabled = false;
    }

    /// <summary>
    /// Tone action is disabled whenever the rx subtone text is the none code and enabled otherwise.
    /// </summary>
    private void UpdateToneActionEnabled()
    {
        this.toneActionComboBox.Enabled = !Converter.IsNoneCode(this.rxSubtoneComboBox.Text);
    }

    /// <summary>
    /// Clamps the typed offset so rx plus offset stays within the band, then cuts it to a multiple
    /// of 0.00005. For example rx 400 with a maximum of 470 and a typed 80 gives 70; 0.12345678
    /// loses 0.00000678 and becomes 0.12345; -0.12345678 becomes -0.12345, since the decimal
    /// remainder keeps the dividend's sign.
    /// </summary>
    private void Offset_Validating(Object sender, CancelEventArgs e)
    {
        TextBox textBox = sender as TextBox;
        if (textBox == null)
            return;

        Decimal offset = 0M;
        if (Decimal.TryParse(textBox.Text, out offset))
        {
            if (this.rxFrequency + offset < this.GetBandLimits().MinFrequency())
                offset = this.GetBandLimits().MinFrequency() - this.rxFrequency;
            else if (this.rxFrequency + offset > this.GetBandLimits().MaxFrequency())
                offset = this.GetBandLimits().MaxFrequency() - this.rxFrequency;
        }

        // Zero, including text that failed to parse, becomes 1.0, so the box never shows a zero
        // offset after validation.
        if (offset == 0M)
            offset = 1.0M;
        else if (offset % 0.00005M != 0M)
            offset -= offset % 0.00005M;

        textBox.Text = offset.ToString(ResourceStrings2.GetString(-231503984));
    }

    /// <summary>
    /// Sets tx to rx plus the offset, 0 when unparsable, lets ApplyTxFrequency normalize it, then
    /// writes back the offset actually applied. Outside Digital mode the tx subtone copies the rx
    /// subtone when the analog set has subtones.
    /// </summary>
    private void ApplyOffset_Click(Object sender, EventArgs e)
    {
        Decimal offset;
        if (Decimal.TryParse(this.offsetTextBox.Text, out offset) == false)
            offset = 0M;

        this.txFrequency = this.rxFrequency + offset;
        this.ApplyTxFrequency();
        // Recomputed after ApplyTxFrequency because normalization or its rx adjustment can change
        // the difference; a zero offset at rx 430, if normalization leaves 430 unchanged, moves rx
        // to 431 and the box then shows -1.
        this.offsetTextBox.Text = (this.txFrequency - this.rxFrequency).ToString(ResourceStrings2.GetString(-231503984));

        if (this.GetChannelMode() != SignalMode.Digital)
        {
            if (this.analogFeatures.HasSubtone())
                this.txSubtoneComboBox.Text = this.rxSubtoneComboBox.Text;
        }
    }

    /// <summary>
    /// Normalizes tx through the radio model and keeps rx apart from it: when they match, rx moves
    /// 1.0 away, downwards when tx sits at the band maximum and upwards otherwise.
    /// </summary>
    private void ApplyTxFrequency()
    {
        // Formatting and then reparsing sends the value through ParseFrequency, so the same format
        // and normalization apply as for typed text.
        this.txFrequency = this.ParseFrequency(this.txFrequency.ToString(ResourceStrings2.GetString(-231503984)));
        if (this.txFrequency == this.rxFrequency)
        {
            if (this.txFrequency == this.GetBandLimits().MaxFrequency())
                this.rxFrequency = this.txFrequency - 1.0M;
            else
                this.rxFrequency = this.txFrequency + 1.0M;
        }

        this.txFrequencyTextBox.Text = this.txFrequency.ToString(ResourceStrings2.GetString(-231503984));
        this.rxFrequencyTextBox.Text = this.rxFrequency.ToString(ResourceStrings2.GetString(-231503984));
    }

    /// <summary>
    /// Parses with the current culture, treats anything unparsable as 0, then returns whatever the
    /// radio model's NormalizeFrequency makes of that value.
    /// </summary>
    private Decimal ParseFrequency(String text)
    {
        Decimal value;
        if (Decimal.TryParse(text, out value) == false)
            value = 0M;

        value = this.host.GetProject().GetRadioModel().NormalizeFrequency(value);
        return value;
    }

    /// <summary>
    /// Normalizes the edited box and stores it in the matching field; any text box other than the
    /// rx box counts as tx. If rx and tx end equal, tx is bumped by 0.00005, so 430 and 430 become
    /// 430 and 430.00005, and that bumped value is not passed through NormalizeFrequency.
    /// </summary>
    private void Frequency_Validating(Object sender, CancelEventArgs e)
    {
        TextBox textBox = sender as TextBox;
        if (textBox == null)
            return;

        Decimal value = this.ParseFrequency(textBox.Text);
        textBox.Text = value.ToString(ResourceStrings2.GetString(-231503984));

        if (textBox == this.rxFrequencyTextBox)
            this.rxFrequency = value;
        else
            this.txFrequency = value;

        if (this.rxFrequency == this.txFrequency)
        {
            // The bump equals the step Offset_Validating rounds to, so the two frequencies then
            // differ by exactly one step.
            this.txFrequency = this.rxFrequency + 0.00005M;
            this.txFrequencyTextBox.Text = this.txFrequency.ToString(ResourceStrings2.GetString(-231503984));
        }
    }

    /// <summary>
    /// Normalizes a typed subtone through the analog table only while the combo is visible, so a
    /// hidden combo keeps its text; the analog table is used for both combos, in CompCH mode too.
    /// </summary>
    private void Subtone_Validating(Object sender, CancelEventArgs e)
    {
        ComboBox comboBox = sender as ComboBox;
        if (comboBox == null)
            return;

        if (comboBox.Visible)
            comboBox.Text = this.analogFeatures.GetSubtoneTable().Normalize(comboBox.Text);
    }

    /// <summary>
    /// Filters keystrokes before the focused control sees them: returning true swallows the key and
    /// base.ProcessCmdKey lets it through. With Alt alone held, and for End, Home, the arrow keys,
    /// Delete and Backspace, keys always pass.
    /// </summary>
    protected override Boolean ProcessCmdKey(ref Message msg, Keys keyData)
    {
        KeyEventArgs keyArgs = new KeyEventArgs(keyData);
        if (Control.ModifierKeys == Keys.Alt)
            return base.ProcessCmdKey(ref msg, keyData);

        if ((keyArgs.KeyCode >= Keys.End && keyArgs.KeyCode <= Keys.Down) || keyArgs.KeyCode == Keys.Delete || keyArgs.KeyCode == Keys.Back)
            return base.ProcessCmdKey(ref msg, keyData);

        // In the frequency and offset boxes, beyond the keys above only digits pass, a decimal key
        // inserts the culture's separator at most once, minus passes only in the offset box, and
        // everything else is swallowed; other text boxes are not filtered.
        if (this.ActiveControl is TextBox)
        {
            TextBox textBox = this.ActiveControl as TextBox;
            if (textBox != null && (textBox == this.rxFrequencyTextBox || textBox == this.txFrequencyTextBox || textBox == this.offsetTextBox))
            {
                if ((keyArgs.KeyCode >= Keys.NumPad0 && keyArgs.KeyCode <= Keys.NumPad9) || (keyArgs.KeyCode >= Keys.D0 && keyArgs.KeyCode <= Keys.D9))
                    return base.ProcessCmdKey(ref msg, keyData);

                // The separator is inserted only when the caret is past the start and the text
                // left after removing the selection is non-empty, holds no separator yet and
                // parses as a number; with '.' as separator, caret after "430" inserts it while a
                // press in "430.5" does nothing. The key itself is always consumed.
                if (keyArgs.KeyCode == Keys.Decimal || keyArgs.KeyCode == Keys.OemPeriod)
                {
                    String remaining = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
                    if (remaining.Length > 0)
                    {
                        Double parsed;
                        if (textBox.SelectionStart > 0 && remaining.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator) < 0 && Double.TryParse(remaining, out parsed))
                            textBox.SelectedText = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                    }
                    return true;
                }

                // Minus is let through for the offset box only, since only the offset is entered
                // negative here; in the frequency boxes it falls to the swallow below.
                if (keyArgs.KeyCode == Keys.Subtract || keyArgs.KeyCode == Keys.OemMinus)
                {
                    if (textBox == this.offsetTextBox)
                        return base.ProcessCmdKey(ref msg, keyData);
                }

                return true;
            }
        }
        else if (this.ActiveControl is ComboBox)
        {
            // The rx and tx subtone combos accept digits, the letter keys D, N and I, each
            // inserting a resource string only in its allowed position, and one currency decimal
            // separator.
            ComboBox comboBox = this.ActiveControl as ComboBox;
            if (comboBox != null)
            {
                if (comboBox == this.rxSubtoneComboBox || comboBox == this.txSubtoneComboBox)
                {
                    String remaining = comboBox.Text.Remove(comboBox.SelectionStart, comboBox.SelectionLength);
                    if ((keyArgs.KeyCode >= Keys.NumPad0 && keyArgs.KeyCode <= Keys.NumPad9) || (keyArgs.KeyCode >= Keys.D0 && keyArgs.KeyCode <= Keys.D9))
                        return base.ProcessCmdKey(ref msg, keyData);

                    // D is inserted only on empty text or at the start, and only if the rest
                    // contains no 'D' and no decimal separator.
                    if (keyArgs.KeyCode == Keys.D)
                    {
                        if (remaining.Length == 0 || comboBox.SelectionStart == 0)
                        {
                            if (remaining.IndexOf('D') < 0 && remaining.IndexOf(CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator) < 0)
                                comboBox.SelectedText = ResourceStrings2.GetString(-231502297);
                        }
                        return true;
                    }

                    if (keyArgs.KeyCode == Keys.N)
                    {
                        if (remaining.Length > 2 && comboBox.SelectionStart > 1 && remaining.IndexOf('N') < 0 && remaining.IndexOf('I') < 0 && remaining.IndexOf('D') == 0)
                            comboBox.SelectedText = ResourceStrings2.GetString(-231502305);
                        return true;
                    }

                    if (keyArgs.KeyCode == Keys.I)
                    {
                        if (remaining.Length > 2 && comboBox.SelectionStart > 1 && remaining.IndexOf('N') < 0 && remaining.IndexOf('I') < 0 && remaining.IndexOf('D') == 0)
                            comboBox.SelectedText = ResourceStrings2.GetString(-231502313);
                        return true;
                    }

                    // Uses the currency decimal separator, whereas the frequency text boxes use
                    // the number decimal separator.
                    if (keyArgs.KeyCode == Keys.Decimal || keyArgs.KeyCode == Keys.OemPeriod)
                    {
                        Double parsed;
                        if (remaining.Length > 0 && comboBox.SelectionStart > 0 && remaining.IndexOf(CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator) < 0 && Double.TryParse(remaining, out parsed))
                            comboBox.SelectedText = CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;

                        return true;
                    }

                    // Any other key in a subtone combo is swallowed, including letters other than
                    // D, N and I.
                    return true;
                }
            }
        }

        return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Clicking empty space in the table layout calls Select on the clicked panel; senders of
    /// another type are ignored.
    /// </summary>
    private void LayoutPanel_Click(Object sender, EventArgs e)
    {
        TableLayoutPanel panel = sender as TableLayoutPanel;

        if (panel == null)
            return;

        panel.Select();
    }

    /// <summary>
    /// Handles a channel type change: ignored while LoadTexts binds lists, otherwise it updates
    /// channelMode and the settings' mode, swaps the feature set, redoes the layout, reloads that
    /// mode's values and raises the settings-changed event. Only isLoadingTexts is checked, so
    /// SelectedIndex changes made by LoadCommonValues during LoadSettings also run it.
    /// </summary>
    private void ChannelType_SelectedIndexChanged(Object sender, EventArgs e)
    {
        if (this.isLoadingTexts == true)
            return;

        // The same index is cast for the panel and the settings object, so both hold the same mode
        // afterwards.
        this.SetChannelMode((SignalMode)this.channelTypeComboBox.SelectedIndex);
        this.radioSettings.SetMode((SignalMode)this.channelTypeComboBox.SelectedIndex);
        switch (this.GetChannelMode())
        {
            // Modes without a branch keep the previous feature set and layout, but the new mode is
            // still stored and the event is still raised.
            default:
                break;
            case SignalMode.Digital:
                this.currentFeatures = this.digitalFeatures;
                this.UpdateLayout();
                this.LoadDigitalValues();
                break;
            // The analog level is pushed into its box before loading regardless of the feature
            // flags, so a stored level outside 0 to 15 throws here.
            case SignalMode.Analog:
                this.currentFeatures = this.analogFeatures;
                this.UpdateLayout();
                ((NumericUpDown)this.analogLevelUpDown).Value = (Decimal)this.radioSettings.GetAnalogLevel();
                this.LoadAnalogValues();
                break;
            // CompCH and both mixed modes share the CompCH feature set and the CompCH load path.
            case SignalMode.CompCH:
            case SignalMode.DigitalCompAnalog:
            case SignalMode.AnalogCompDigital:
                this.currentFeatures = this.compChFeatures;
                this.UpdateLayout();
                ((NumericUpDown)this.analogLevelUpDown).Value = (Decimal)this.radioSettings.GetAnalogLevel();
                this.LoadCompChValues();
                break;
        }

        // The event carries the same settings object, which now holds the new mode.
        this.OnSettingsChanged(this, new SettingsChangedEventArgs(this.radioSettings));
    }

    /// <summary>
    /// Invokes the registered handlers synchronously on the calling thread; nothing happens when
    /// none are registered.
    /// </summary>
    private void OnSettingsChanged(Object sender, SettingsChangedEventArgs e)
    {
        if (this.settingsChanged != null)
            this.settingsChanged(sender, e);
    }

    /// <summary>
    /// The custom value box is enabled only for custom mode code 3; while no integer is selected
    /// its enabled state stays as it was.
    /// </summary>
    private void CustomMode_SelectedIndexChanged(Object sender, EventArgs e)
    {
        if (this.customModeComboBox.SelectedValue is Int32)
        {
            Int32 mode = (Int32)this.customModeComboBox.SelectedValue;
            ((Control)this.customValueUpDown).Enabled = mode == 3;
        }
    }

    /// <summary>
    /// Maps the link type to a source and target list: 0 or 1 use source 0 and the radio model and
    /// clear both link options; 5 uses source 1 and the project's primary list; 6 uses source 2 and
    /// the secondary list. Options are enabled only for 5 or 6 and only while linking is enabled.
    /// </summary>
    private void LinkType_SelectedIndexChanged(Object sender, EventArgs e)
    {
        Boolean enableOptions = false;

        if (this.linkTypeComboBox.SelectedValue is Int32)
        {
            Int32 linkType = (Int32)this.linkTypeComboBox.SelectedValue;
            if (linkType == 0 || linkType == 1)
            {
                this.linkSource = 0;
                enableOptions = false;
                this.linkOptionACheckBox.Checked = this.linkOptionBCheckBox.Checked = false;
                this.linkTargetBindingSource.DataSource = this.host.GetProject().GetRadioModel();
            }
            else if (linkType == 5)
            {
                this.linkSource = 1;
                enableOptions = true;
                this.linkTargetBindingSource.DataSource = this.host.GetProject().GetPrimaryList();
            }
            else if (linkType == 6)
            {
                this.linkSource = 2;
                enableOptions = true;
                this.linkTargetBindingSource.DataSource = this.host.GetProject().GetSecondaryList();
            }

            // ResetBindings(false) makes the target combo reread the binding source after its
            // DataSource was swapped, so the stored target can then be selected in the new list.
            this.linkTargetBindingSource.ResetBindings(false);

            if (this.radioSettings != null)
            {
                this.linkTargetComboBox.SelectedValue = this.radioSettings.GetLinkTarget();

                // If the stored target is not in the new list, the first target is chosen whenever
                // one exists.
                if (this.linkTargetComboBox.SelectedValue == null && this.linkTargetComboBox.Items.Count > 0)
                    this.linkTargetComboBox.SelectedIndex = 0;
            }
        }

        // An unchecked link box overrides the type: the options stay disabled even for types 5 and
        // 6.
        if (this.linkEnabledCheckBox.Checked == false)
            enableOptions = false;

        this.linkOptionACheckBox.Enabled = this.linkOptionBCheckBox.Enabled = enableOptions;
    }

    /// <summary>
    /// Enables the type and target controls together with the link check box; the option boxes end
    /// enabled only when linking is on and the type is 5 or 6.
    /// </summary>
    private void LinkEnabled_CheckedChanged(Object sender, EventArgs e)
    {
        this.linkTypeLabel.Enabled = this.linkTypeComboBox.Enabled = this.linkTargetLabel.Enabled = this.linkTargetComboBox.Enabled = this.linkEnabledCheckBox.Checked;

        Boolean enableOptions = false;
        if (this.linkEnabledCheckBox.Checked)
        {
            if (this.linkTypeComboBox.SelectedValue is Int32)
            {
                Int32 linkType = (Int32)this.linkTypeComboBox.SelectedValue;
                if (linkType == 5 || linkType == 6)
                    enableOptions = true;
            }

            // Rerunning the type handler rebinds the target list, reselects the stored target and
            // recomputes linkSource for the current type.
            this.LinkType_SelectedIndexChanged(null, null);
        }

        this.linkOptionACheckBox.Enabled = this.linkOptionBCheckBox.Enabled = enableOptions;
    }

    /// <summary>
    /// Applies the same replacement as LoadCommonValues; a null text throws NullReferenceException.
    /// </summary>
    public void SetTitleText(String text)
    {
        this.titleLabel.Text = text.Replace(ResourceStrings2.GetString(-231498056), ResourceStrings2.GetString(-231503961));
    }

    /// <summary>
    /// Marks the project modified only for contact changes made outside LoadTexts and LoadSettings.
    /// </summary>
    private void Contact_SelectedIndexChanged(Object sender, EventArgs e)
    {
        if (this.isLoadingTexts || this.isApplyingSettings)
            return;

        this.host.GetProject().SetModified(true);
    }

    /// <summary>
    /// Disposes the component container, which owns the link target binding source created with it
    /// in InitializeComponent, before the base class disposes the child controls.
    /// </summary>
    protected override void Dispose(Boolean disposing)
    {
        if (disposing && (this.components != null))
            this.components.Dispose();

        base.Dispose(disposing);
    }

    /// <summary>
    /// Creates every child control, places them in the 7-column, 27-row table, sets fixed ranges
    /// and wires the handlers. Color code and analog level accept 0 to 15, custom value 1 to 50
    /// starting at 15, and RSSI threshold -130 to -40 starting at -40, the decimal arrays carrying
    /// the sign in their last element. Subtone combos start as DropDownList with a five-character
    /// limit; frequency and offset boxes take ten characters.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.mainLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.txSubtoneLabel = new System.Windows.Forms.Label();
        this.txSubtoneComboBox = new System.Windows.Forms.ComboBox();
        this.txFrequencyLabel = new System.Windows.Forms.Label();
        this.rxSubtoneComboBox = new System.Windows.Forms.ComboBox();
        this.txFrequencyTextBox = new System.Windows.Forms.TextBox();
        this.rxFrequencyLabel = new System.Windows.Forms.Label();
        this.rxFrequencyTextBox = new System.Windows.Forms.TextBox();
        this.rxHeaderLabel = new System.Windows.Forms.Label();
        this.txHeaderLabel = new System.Windows.Forms.Label();
        this.analogModeLabel = new System.Windows.Forms.Label();
        this.analogModeComboBox = new System.Windows.Forms.ComboBox();
        this.rxSubtoneLabel = new System.Windows.Forms.Label();
        this.offsetLabel = new System.Windows.Forms.Label();
        this.offsetTextBox = new System.Windows.Forms.TextBox();
        this.applyOffsetButton = new System.Windows.Forms.Button();
        this.channelTypeLabel = new System.Windows.Forms.Label();
        this.channelTypeComboBox = new System.Windows.Forms.ComboBox();
        this.bandwidthLabel = new System.Windows.Forms.Label();
        this.bandwidthComboBox = new System.Windows.Forms.ComboBox();
        this.analogChoiceLabel = new System.Windows.Forms.Label();
        this.primaryLinkLabel = new System.Windows.Forms.Label();
        this.secondaryLinkLabel = new System.Windows.Forms.Label();
        this.preferredModeLabel = new System.Windows.Forms.Label();
        this.analogChoiceComboBox = new System.Windows.Forms.ComboBox();
        this.primaryLinkComboBox = new System.Windows.Forms.ComboBox();
        this.secondaryLinkComboBox = new System.Windows.Forms.ComboBox();
        this.preferredModeComboBox = new System.Windows.Forms.ComboBox();
        this.colorCodeLabel = new System.Windows.Forms.Label();
        this.colorCodeUpDown = new JALBETIX.Windows.Forms.ExNumericUpDown();
        this.analogLevelLabel = new System.Windows.Forms.Label();
        this.txModeLabel = new System.Windows.Forms.Label();
        this.txModeComboBox = new System.Windows.Forms.ComboBox();
        this.commonOptionCheckBox = new System.Windows.Forms.CheckBox();
        this.digitalOptionCheckBox = new System.Windows.Forms.CheckBox();
        this.analogOptionCheckBox = new System.Windows.Forms.CheckBox();
        this.customModeLabel = new System.Windows.Forms.Label();
        this.customModeComboBox = new System.Windows.Forms.ComboBox();
        this.customValueLabel = new System.Windows.Forms.Label();
        this.customValueUpDown = new JALBETIX.Windows.Forms.ExNumericUpDown();
        this.txSubtoneModeLabel = new System.Windows.Forms.Label();
        this.txSubtoneModeComboBox = new System.Windows.Forms.ComboBox();
        this.txSubtoneOptionCheckBox = new System.Windows.Forms.CheckBox();
        this.rssiThresholdLabel = new System.Windows.Forms.Label();
        this.rssiThresholdUpDown = new JALBETIX.Windows.Forms.ExNumericUpDown();
        this.analogLevelUpDown = new JALBETIX.Windows.Forms.ExNumericUpDown();
        this.systemOptionCheckBox = new System.Windows.Forms.CheckBox();
        this.digitalExtraOptionCheckBox = new System.Windows.Forms.CheckBox();
        this.linkGroupBox = new System.Windows.Forms.GroupBox();
        this.linkLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
        this.linkTypeLabel = new System.Windows.Forms.Label();
        this.linkTargetLabel = new System.Windows.Forms.Label();
        this.linkEnabledCheckBox = new System.Windows.Forms.CheckBox();
        this.linkTypeComboBox = new System.Windows.Forms.ComboBox();
        this.linkTargetComboBox = new System.Windows.Forms.ComboBox();
        this.linkOptionACheckBox = new System.Windows.Forms.CheckBox();
        this.linkOptionBCheckBox = new System.Windows.Forms.CheckBox();
        this.contactLabel = new System.Windows.Forms.Label();
        this.contactComboBox = new System.Windows.Forms.ComboBox();
        this.rxSubtoneModeLabel = new System.Windows.Forms.Label();
        this.rxSubtoneModeComboBox = new System.Windows.Forms.ComboBox();
        this.toneActionLabel = new System.Windows.Forms.Label();
        this.toneActionComboBox = new System.Windows.Forms.ComboBox();
        this.titleLabel = new System.Windows.Forms.Label();
        this.linkTargetBindingSource = new System.Windows.Forms.BindingSource(this.components);

        this.mainLayoutPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.colorCodeUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.customValueUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.rssiThresholdUpDown)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.analogLevelUpDown)).BeginInit();
        this.linkGroupBox.SuspendLayout();
        this.linkLayoutPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.linkTargetBindingSource)).BeginInit();
        this.SuspendLayout();

        this.mainLayoutPanel.AutoScroll = true;
        this.mainLayoutPanel.AutoSize = true;
        this.mainLayoutPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.mainLayoutPanel.ColumnCount = 7;
        this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
        this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.mainLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));

        this.mainLayoutPanel.Controls.Add(this.txSubtoneLabel, 4, 19);
        this.mainLayoutPanel.Controls.Add(this.txSubtoneComboBox, 5, 19);
        this.mainLayoutPanel.Controls.Add(this.txFrequencyLabel, 4, 18);
        this.mainLayoutPanel.Controls.Add(this.rxSubtoneComboBox, 2, 19);
        this.mainLayoutPanel.Controls.Add(this.txFrequencyTextBox, 5, 18);
        this.mainLayoutPanel.Controls.Add(this.rxFrequencyLabel, 1, 18);
        this.mainLayoutPanel.Controls.Add(this.rxFrequencyTextBox, 2, 18);
        this.mainLayoutPanel.Controls.Add(this.rxHeaderLabel, 1, 17);
        this.mainLayoutPanel.Controls.Add(this.txHeaderLabel, 4, 17);
        this.mainLayoutPanel.Controls.Add(this.analogModeLabel, 2, 9);
        this.mainLayoutPanel.Controls.Add(this.analogModeComboBox, 4, 9);
        this.mainLayoutPanel.Controls.Add(this.rxSubtoneLabel, 1, 19);
        this.mainLayoutPanel.Controls.Add(this.offsetLabel, 3, 17);
        this.mainLayoutPanel.Controls.Add(this.offsetTextBox, 3, 18);
        this.mainLayoutPanel.Controls.Add(this.applyOffsetButton, 3, 19);
        this.mainLayoutPanel.Controls.Add(this.channelTypeLabel, 3, 1);
        this.mainLayoutPanel.Controls.Add(this.channelTypeComboBox, 4, 1);
        this.mainLayoutPanel.Controls.Add(this.bandwidthLabel, 3, 2);
        this.mainLayoutPanel.Controls.Add(this.bandwidthComboBox, 4, 2);
        this.mainLayoutPanel.Controls.Add(this.analogChoiceLabel, 3, 3);
        this.mainLayoutPanel.Controls.Add(this.primaryLinkLabel, 3, 4);
        this.mainLayoutPanel.Controls.Add(this.secondaryLinkLabel, 3, 5);
        this.mainLayoutPanel.Controls.Add(this.preferredModeLabel, 3, 6);
        this.mainLayoutPanel.Controls.Add(this.analogChoiceComboBox, 4, 3);
        this.mainLayoutPanel.Controls.Add(this.primaryLinkComboBox, 4, 4);
        this.mainLayoutPanel.Controls.Add(this.secondaryLinkComboBox, 4, 5);
        this.mainLayoutPanel.Controls.Add(this.preferredModeComboBox, 4, 6);
        this.mainLayoutPanel.Controls.Add(this.colorCodeLabel, 2, 7);
        this.mainLayoutPanel.Controls.Add(this.colorCodeUpDown, 4, 7);
        this.mainLayoutPanel.Controls.Add(this.analogLevelLabel, 2, 11);
        this.mainLayoutPanel.Controls.Add(this.txModeLabel, 3, 10);
        this.mainLayoutPanel.Controls.Add(this.txModeComboBox, 4, 10);
        this.mainLayoutPanel.Controls.Add(this.commonOptionCheckBox, 3, 12);
        this.mainLayoutPanel.Controls.Add(this.digitalOptionCheckBox, 3, 13);
        this.mainLayoutPanel.Controls.Add(this.analogOptionCheckBox, 3, 15);
        this.mainLayoutPanel.Controls.Add(this.customModeLabel, 4, 21);
        this.mainLayoutPanel.Controls.Add(this.customModeComboBox, 5, 21);
        this.mainLayoutPanel.Controls.Add(this.customValueLabel, 4, 22);
        this.mainLayoutPanel.Controls.Add(this.customValueUpDown, 5, 22);
        this.mainLayoutPanel.Controls.Add(this.txSubtoneModeLabel, 4, 24);
        this.mainLayoutPanel.Controls.Add(this.txSubtoneModeComboBox, 5, 24);
        this.mainLayoutPanel.Controls.Add(this.txSubtoneOptionCheckBox, 4, 23);
        this.mainLayoutPanel.Controls.Add(this.rssiThresholdLabel, 3, 8);
        this.mainLayoutPanel.Controls.Add(this.rssiThresholdUpDown, 4, 8);
        this.mainLayoutPanel.Controls.Add(this.analogLevelUpDown, 4, 11);
        this.mainLayoutPanel.Controls.Add(this.systemOptionCheckBox, 3, 14);
        this.mainLayoutPanel.Controls.Add(this.digitalExtraOptionCheckBox, 3, 16);
        this.mainLayoutPanel.Controls.Add(this.linkGroupBox, 1, 22);
        this.mainLayoutPanel.Controls.Add(this.contactLabel, 4, 20);
        this.mainLayoutPanel.Controls.Add(this.contactComboBox, 5, 20);
        this.mainLayoutPanel.Controls.Add(this.rxSubtoneModeLabel, 1, 20);
        this.mainLayoutPanel.Controls.Add(this.rxSubtoneModeComboBox, 2, 20);
        this.mainLayoutPanel.Controls.Add(this.toneActionLabel, 1, 21);
        this.mainLayoutPanel.Controls.Add(this.toneActionComboBox, 2, 21);
        this.mainLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.mainLayoutPanel.Location = new System.Drawing.Point(0, 21);
        this.mainLayoutPanel.Name = ResourceStrings2.GetString(-231503596);
        this.mainLayoutPanel.RowCount = 27;
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 19F));
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.mainLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.mainLayoutPanel.Size = new System.Drawing.Size(864, 722);
        this.mainLayoutPanel.TabIndex = 0;
        this.mainLayoutPanel.Click += new System.EventHandler(this.LayoutPanel_Click);

        this.txSubtoneLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.txSubtoneLabel.AutoSize = true;
        this.txSubtoneLabel.Location = new System.Drawing.Point(606, 471);
        this.txSubtoneLabel.Name = ResourceStrings2.GetString(-231503996);
        this.txSubtoneLabel.Size = new System.Drawing.Size(29, 12);
        this.txSubtoneLabel.TabIndex = 72;
        this.txSubtoneLabel.Text = ResourceStrings2.GetString(-231503884);

        this.txSubtoneComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.txSubtoneComboBox.Location = new System.Drawing.Point(641, 467);
        this.txSubtoneComboBox.MaxLength = 5;
        this.txSubtoneComboBox.Name = ResourceStrings2.GetString(-231503889);
        this.txSubtoneComboBox.Size = new System.Drawing.Size(100, 20);
        this.txSubtoneComboBox.TabIndex = 1;
        this.txSubtoneComboBox.SelectedIndexChanged += new System.EventHandler(this.TxSubtone_Changed);
        this.txSubtoneComboBox.TextChanged += new System.EventHandler(this.TxSubtone_Changed);
        this.txSubtoneComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.Subtone_Validating);

        this.txFrequencyLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.txFrequencyLabel.AutoSize = true;
        this.txFrequencyLabel.Font = new System.Drawing.Font(ResourceStrings2.GetString(-231503244), 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.txFrequencyLabel.Location = new System.Drawing.Point(528, 443);
        this.txFrequencyLabel.Name = ResourceStrings2.GetString(-231503905);
        this.txFrequencyLabel.Size = new System.Drawing.Size(107, 14);
        this.txFrequencyLabel.TabIndex = 12;
        this.txFrequencyLabel.Text = ResourceStrings2.GetString(-231503932);

        this.rxSubtoneComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.rxSubtoneComboBox.Location = new System.Drawing.Point(116, 467);
        this.rxSubtoneComboBox.MaxLength = 5;
        this.rxSubtoneComboBox.Name = ResourceStrings2.GetString(-231504339);
        this.rxSubtoneComboBox.Size = new System.Drawing.Size(100, 20);
        this.rxSubtoneComboBox.TabIndex = 1;
        this.rxSubtoneComboBox.SelectedIndexChanged += new System.EventHandler(this.RxSubtone_Changed);
        this.rxSubtoneComboBox.TextChanged += new System.EventHandler(this.RxSubtone_Changed);
        this.rxSubtoneComboBox.Validating += new System.ComponentModel.CancelEventHandler(this.Subtone_Validating);

        this.txFrequencyTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.txFrequencyTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
        this.txFrequencyTextBox.Location = new System.Drawing.Point(641, 440);
        this.txFrequencyTextBox.MaxLength = 10;
        this.txFrequencyTextBox.Name = ResourceStrings2.GetString(-231504355);
        this.txFrequencyTextBox.ShortcutsEnabled = false;
        this.txFrequencyTextBox.Size = new System.Drawing.Size(100, 21);
        this.txFrequencyTextBox.TabIndex = 0;
        this.txFrequencyTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.Frequency_Validating);

        this.rxFrequencyLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.rxFrequencyLabel.AutoSize = true;
        this.rxFrequencyLabel.Font = new System.Drawing.Font(ResourceStrings2.GetString(-231503244), 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.rxFrequencyLabel.Location = new System.Drawing.Point(3, 443);
        this.rxFrequencyLabel.Name = ResourceStrings2.GetString(-231504382);
        this.rxFrequencyLabel.Size = new System.Drawing.Size(107, 14);
        this.rxFrequencyLabel.TabIndex = 11;
        this.rxFrequencyLabel.Text = ResourceStrings2.GetString(-231504265);

        this.rxFrequencyTextBox.Anchor = System.Windows.Forms.AnchorStyles.Left;
        this.rxFrequencyTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
        this.rxFrequencyTextBox.Location = new System.Drawing.Point(116, 440);
        this.rxFrequencyTextBox.MaxLength = 10;
        this.rxFrequencyTextBox.Name = ResourceStrings2.GetString(-231504304);
        this.rxFrequencyTextBox.ShortcutsEnabled = false;
        this.rxFrequencyTextBox.Size = new System.Drawing.Size(100, 21);
        this.rxFrequencyTextBox.TabIndex = 0;
        this.rxFrequencyTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.Frequency_Validating);

        this.rxHeaderLabel.AutoSize = true;
        this.rxHeaderLabel.BackColor = System.Drawing.Color.Silver;
        this.mainLayoutPanel.SetColumnSpan(this.rxHeaderLabel, 2);
        this.rxHeaderLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rxHeaderLabel.Font = new System.Drawing.Font(ResourceStrings2.GetString(-231503244), 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.rxHeaderLabel.Location = new System.Drawing.Point(3, 418);
        this.rxHeaderLabel.Name = ResourceStrings2.GetString(-231504315);
        this.rxHeaderLabel.Size = new System.Drawing.Size(313, 19);
        this.rxHeaderLabel.TabIndex = 6;
        this.rxHeaderLabel.Text = ResourceStrings2.GetString(-231504202);
        this.rxHeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

        this.txHeaderLabel.AutoSize = true;
        this.txHeaderLabel.BackColor = System.Drawing.Color.Silver;
        this.mainLayoutPanel.SetColumnSpan(this.txHeaderLabel, 2);
        this.txHeaderLabel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.txHeaderLabel.Font = new System.Drawing.Font(ResourceStrings2.GetString(-231503244), 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.txHeaderLabel.Location = new System.Drawing.Point(442, 418);
        this.txHeaderLabel.Name = ResourceStrings2.GetString(-231504223);
        this.txHeaderLabel.Size = new System.Drawing.Size(419, 19);
        this.txHeaderLabel.TabIndex = 7;
        this.txHeaderLabel.Text = ResourceStrings2.GetString(-231504238);
        this.txHeaderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

        this.analogModeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.analogModeLabel.AutoSize = true;
        this.mainLayoutPanel.SetColumnSpan(this.analogModeLabel, 2);
        this.analogModeLabel.Location = new System.Drawing.Point(407, 236);
        this.analogModeLabel.Name = ResourceStrings2.GetString(-231504243);
        this.analogModeLabel.Size = new System.Drawing.Size(29, 12);
        this.analogModeLabel.TabIndex = 58;
        this.analogModeLabel.Text = ResourceStrings2.GetString(-231504144);

        this.mainLayoutPanel.SetColumnSpan(this.analogModeComboBox, 2);
        this.analogModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.analogModeComboBox.FormattingEnabled = true;
        this.analogModeComboBox.Location = new System.Drawing.Point(442, 232);
        this.analogModeComboBox.Name = ResourceStrings2.GetString(-231504149);
        this.analogModeComboBox.Size = new System.Drawing.Size(100, 20);
        this.analogModeComboBox.TabIndex = 0;

        this.rxSubtoneLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.rxSubtoneLabel.AutoSize = true;
        this.rxSubtoneLabel.Location = new System.Drawing.Point(81, 471);
        this.rxSubtoneLabel.Name = ResourceStrings2.GetString(-231504162);
        this.rxSubtoneLabel.Size = new System.Drawing.Size(29, 12);
        this.rxSubtoneLabel.TabIndex = 72;
        this.rxSubtoneLabel.Text = ResourceStrings2.GetString(-231504178);

        this.offsetLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
        this.offsetLabel.AutoSize = true;
        this.offsetLabel.Location = new System.Drawing.Point(349, 425);
        this.offsetLabel.Name = ResourceStrings2.GetString(-231504583);
        this.offsetLabel.Size = new System.Drawing.Size(59, 12);
        this.offsetLabel.TabIndex = 45;
        this.offsetLabel.Text = ResourceStrings2.GetString(-231504599);

        this.offsetTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.offsetTextBox.ImeMode = System.Windows.Forms.ImeMode.Disable;
        this.offsetTextBox.Location = new System.Drawing.Point(329, 440);
        this.offsetTextBox.MaxLength = 10;
        this.offsetTextBox.Name = ResourceStrings2.GetString(-231504610);
        this.offsetTextBox.ShortcutsEnabled = false;
        this.offsetTextBox.Size = new System.Drawing.Size(100, 21);
        this.offsetTextBox.TabIndex = 15;
        this.offsetTextBox.Validating += new System.ComponentModel.CancelEventHandler(this.Offset_Validating);

        this.applyOffsetButton.Anchor = System.Windows.Forms.AnchorStyles.Top;
        this.applyOffsetButton.AutoSize = true;
        this.applyOffsetButton.Location = new System.Drawing.Point(341, 467);
        this.applyOffsetButton.Name = ResourceStrings2.GetString(-231504626);
        this.mainLayoutPanel.SetRowSpan(this.applyOffsetButton, 4);
        this.applyOffsetButton.Size = new System.Drawing.Size(75, 22);
        this.applyOffsetButton.TabIndex = 16;
        this.applyOffsetButton.Text = ResourceStrings2.GetString(-231504513);
        this.applyOffsetButton.UseVisualStyleBackColor = true;
        this.applyOffsetButton.Click += new System.EventHandler(this.ApplyOffset_Click);

        this.channelTypeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.channelTypeLabel.AutoSize = true;
        this.channelTypeLabel.Location = new System.Drawing.Point(383, 26);
        this.channelTypeLabel.Name = ResourceStrings2.GetString(-231504552);
        this.channelTypeLabel.Size = new System.Drawing.Size(53, 12);
        this.channelTypeLabel.TabIndex = 81;
        this.channelTypeLabel.Text = ResourceStrings2.GetString(-231504563);

        this.mainLayoutPanel.SetColumnSpan(this.channelTypeComboBox, 2);
        this.channelTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.channelTypeComboBox.FormattingEnabled = true;
        this.channelTypeComboBox.Location = new System.Drawing.Point(442, 22);
        this.channelTypeComboBox.Name = ResourceStrings2.GetString(-231504452);
        this.channelTypeComboBox.Size = new System.Drawing.Size(125, 20);
        this.channelTypeComboBox.TabIndex = 82;
        this.channelTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.ChannelType_SelectedIndexChanged);

        this.bandwidthLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.bandwidthLabel.AutoSize = true;
        this.bandwidthLabel.Location = new System.Drawing.Point(359, 52);
        this.bandwidthLabel.Name = ResourceStrings2.GetString(-231504479);
        this.bandwidthLabel.Size = new System.Drawing.Size(77, 12);
        this.bandwidthLabel.TabIndex = 0;
        this.bandwidthLabel.Text = ResourceStrings2.GetString(-231504494);

        this.bandwidthComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.bandwidthComboBox.FormattingEnabled = true;
        this.bandwidthComboBox.Location = new System.Drawing.Point(442, 48);
        this.bandwidthComboBox.Name = ResourceStrings2.GetString(-231504507);
        this.bandwidthComboBox.Size = new System.Drawing.Size(165, 20);
        this.bandwidthComboBox.TabIndex = 0;

        this.analogChoiceLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.analogChoiceLabel.AutoSize = true;
        this.analogChoiceLabel.Location = new System.Drawing.Point(359, 78);
        this.analogChoiceLabel.Name = ResourceStrings2.GetString(-231504394);
        this.analogChoiceLabel.Size = new System.Drawing.Size(77, 12);
        this.analogChoiceLabel.TabIndex = 0;
        this.analogChoiceLabel.Text = ResourceStrings2.GetString(-231504422);

        this.primaryLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.primaryLinkLabel.AutoSize = true;
        this.primaryLinkLabel.Location = new System.Drawing.Point(353, 104);
        this.primaryLinkLabel.Name = ResourceStrings2.GetString(-231504435);
        this.primaryLinkLabel.Size = new System.Drawing.Size(83, 12);
        this.primaryLinkLabel.TabIndex = 0;
        this.primaryLinkLabel.Text = ResourceStrings2.GetString(-231504836);

        this.secondaryLinkLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.secondaryLinkLabel.AutoSize = true;
        this.secondaryLinkLabel.Location = new System.Drawing.Point(353, 130);
        this.secondaryLinkLabel.Name = ResourceStrings2.GetString(-231504863);
        this.secondaryLinkLabel.Size = new System.Drawing.Size(83, 12);
        this.secondaryLinkLabel.TabIndex = 0;
        this.secondaryLinkLabel.Text = ResourceStrings2.GetString(-231504880);

        this.preferredModeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.preferredModeLabel.AutoSize = true;
        this.preferredModeLabel.Location = new System.Drawing.Point(347, 156);
        this.preferredModeLabel.Name = ResourceStrings2.GetString(-231504891);
        this.preferredModeLabel.Size = new System.Drawing.Size(89, 12);
        this.preferredModeLabel.TabIndex = 0;
        this.preferredModeLabel.Text = ResourceStrings2.GetString(-231504791);

        this.analogChoiceComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.analogChoiceComboBox.FormattingEnabled = true;
        this.analogChoiceComboBox.Location = new System.Drawing.Point(442, 74);
        this.analogChoiceComboBox.Name = ResourceStrings2.GetString(-231504802);
        this.analogChoiceComboBox.Size = new System.Drawing.Size(165, 20);
        this.analogChoiceComboBox.TabIndex = 0;

        this.primaryLinkComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.primaryLinkComboBox.FormattingEnabled = true;
        this.primaryLinkComboBox.Location = new System.Drawing.Point(442, 100);
        this.primaryLinkComboBox.Name = ResourceStrings2.GetString(-231504830);
        this.primaryLinkComboBox.Size = new System.Drawing.Size(193, 20);
        this.primaryLinkComboBox.TabIndex = 0;

        this.secondaryLinkComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.secondaryLinkComboBox.FormattingEnabled = true;
        this.secondaryLinkComboBox.Location = new System.Drawing.Point(442, 126);
        this.secondaryLinkComboBox.Name = ResourceStrings2.GetString(-231504719);
        this.secondaryLinkComboBox.Size = new System.Drawing.Size(193, 20);
        this.secondaryLinkComboBox.TabIndex = 0;

        this.preferredModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.preferredModeComboBox.FormattingEnabled = true;
        this.preferredModeComboBox.Location = new System.Drawing.Point(442, 152);
        this.preferredModeComboBox.Name = ResourceStrings2.GetString(-231504736);
        this.preferredModeComboBox.Size = new System.Drawing.Size(165, 20);
        this.preferredModeComboBox.TabIndex = 0;

        this.colorCodeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.colorCodeLabel.AutoSize = true;
        this.mainLayoutPanel.SetColumnSpan(this.colorCodeLabel, 2);
        this.colorCodeLabel.Location = new System.Drawing.Point(395, 182);
        this.colorCodeLabel.Name = ResourceStrings2.GetString(-231504748);
        this.colorCodeLabel.Size = new System.Drawing.Size(41, 12);
        this.colorCodeLabel.TabIndex = 2;
        this.colorCodeLabel.Text = ResourceStrings2.GetString(-231504761);

        this.colorCodeUpDown.Arithmetic = false;
        this.mainLayoutPanel.SetColumnSpan(this.colorCodeUpDown, 2);
        ((System.Windows.Forms.Control)this.colorCodeUpDown).Location = new System.Drawing.Point(442, 178);
        ((System.Windows.Forms.NumericUpDown)this.colorCodeUpDown).Maximum = new decimal(new int[] {
        15,
        0,
        0,
        0});
        this.colorCodeUpDown.MaximumText = null;
        this.colorCodeUpDown.MinimumText = null;
        ((System.Windows.Forms.Control)this.colorCodeUpDown).Name = ResourceStrings2.GetString(-231504652);
        ((System.Windows.Forms.Control)this.colorCodeUpDown).Size = new System.Drawing.Size(100, 21);
        ((System.Windows.Forms.Control)this.colorCodeUpDown).TabIndex = 3;

        this.analogLevelLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.analogLevelLabel.AutoSize = true;
        this.mainLayoutPanel.SetColumnSpan(this.analogLevelLabel, 2);
        this.analogLevelLabel.Location = new System.Drawing.Point(407, 288);
        this.analogLevelLabel.Name = ResourceStrings2.GetString(-231504665);
        this.analogLevelLabel.Size = new System.Drawing.Size(29, 12);
        this.analogLevelLabel.TabIndex = 68;
        this.analogLevelLabel.Text = ResourceStrings2.GetString(-231504696);

        this.txModeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.txModeLabel.AutoSize = true;
        this.txModeLabel.Location = new System.Drawing.Point(383, 262);
        this.txModeLabel.Name = ResourceStrings2.GetString(-231504701);
        this.txModeLabel.Size = new System.Drawing.Size(53, 12);
        this.txModeLabel.TabIndex = 68;
        this.txModeLabel.Text = ResourceStrings2.GetString(-231505101);

        this.txModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.txModeComboBox.FormattingEnabled = true;
        this.txModeComboBox.Location = new System.Drawing.Point(442, 258);
        this.txModeComboBox.Name = ResourceStrings2.GetString(-231505118);
        this.txModeComboBox.Size = new System.Drawing.Size(165, 20);
        this.txModeComboBox.TabIndex = 5;

        this.commonOptionCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.commonOptionCheckBox.AutoSize = true;
        this.commonOptionCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.commonOptionCheckBox.Location = new System.Drawing.Point(322, 311);
        this.commonOptionCheckBox.Name = ResourceStrings2.GetString(-231505134);
        this.commonOptionCheckBox.Size = new System.Drawing.Size(114, 16);
        this.commonOptionCheckBox.TabIndex = 8;
        this.commonOptionCheckBox.Text = ResourceStrings2.GetString(-231505149);
        this.commonOptionCheckBox.UseVisualStyleBackColor = true;

        this.digitalOptionCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.digitalOptionCheckBox.AutoSize = true;
        this.digitalOptionCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.digitalOptionCheckBox.Location = new System.Drawing.Point(328, 333);
        this.digitalOptionCheckBox.Name = ResourceStrings2.GetString(-231505042);
        this.digitalOptionCheckBox.Size = new System.Drawing.Size(108, 16);
        this.digitalOptionCheckBox.TabIndex = 8;
        this.digitalOptionCheckBox.Text = ResourceStrings2.GetString(-231505070);
        this.digitalOptionCheckBox.UseVisualStyleBackColor = true;

        this.analogOptionCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.analogOptionCheckBox.AutoSize = true;
        this.analogOptionCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.analogOptionCheckBox.Location = new System.Drawing.Point(364, 377);
        this.analogOptionCheckBox.Name = ResourceStrings2.GetString(-231505081);
        this.analogOptionCheckBox.Size = new System.Drawing.Size(72, 16);
        this.analogOptionCheckBox.TabIndex = 8;
        this.analogOptionCheckBox.Text = ResourceStrings2.GetString(-231504971);
        this.analogOptionCheckBox.UseVisualStyleBackColor = true;

        this.customModeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.customModeLabel.AutoSize = true;
        this.customModeLabel.Location = new System.Drawing.Point(582, 523);
        this.customModeLabel.Name = ResourceStrings2.GetString(-231504988);
        this.customModeLabel.Size = new System.Drawing.Size(53, 12);
        this.customModeLabel.TabIndex = 23;
        this.customModeLabel.Text = ResourceStrings2.GetString(-231505002);

        this.customModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.customModeComboBox.FormattingEnabled = true;
        this.customModeComboBox.Location = new System.Drawing.Point(641, 519);
        this.customModeComboBox.Name = ResourceStrings2.GetString(-231505019);
        this.customModeComboBox.Size = new System.Drawing.Size(100, 20);
        this.customModeComboBox.TabIndex = 5;
        this.customModeComboBox.SelectedIndexChanged += new System.EventHandler(this.CustomMode_SelectedIndexChanged);

        this.customValueLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.customValueLabel.AutoSize = true;
        this.customValueLabel.Location = new System.Drawing.Point(522, 549);
        this.customValueLabel.Name = ResourceStrings2.GetString(-231504905);
        this.customValueLabel.Size = new System.Drawing.Size(113, 12);
        this.customValueLabel.TabIndex = 21;
        this.customValueLabel.Text = ResourceStrings2.GetString(-231504933);

        this.customValueUpDown.Arithmetic = true;
        ((System.Windows.Forms.Control)this.customValueUpDown).Location = new System.Drawing.Point(641, 545);
        ((System.Windows.Forms.NumericUpDown)this.customValueUpDown).Maximum = new decimal(new int[] {
        50,
        0,
        0,
        0});
        this.customValueUpDown.MaximumText = null;
        ((System.Windows.Forms.NumericUpDown)this.customValueUpDown).Minimum = new decimal(new int[] {
        1,
        0,
        0,
        0});
        this.customValueUpDown.MinimumText = null;
        ((System.Windows.Forms.Control)this.customValueUpDown).Name = ResourceStrings2.GetString(-231504956);
        ((System.Windows.Forms.Control)this.customValueUpDown).Size = new System.Drawing.Size(100, 21);
        ((System.Windows.Forms.Control)this.customValueUpDown).TabIndex = 6;
        ((System.Windows.Forms.NumericUpDown)this.customValueUpDown).Value = new decimal(new int[] {
        15,
        0,
        0,
        0});

        this.txSubtoneModeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.txSubtoneModeLabel.AutoSize = true;
        this.txSubtoneModeLabel.Location = new System.Drawing.Point(594, 598);
        this.txSubtoneModeLabel.Name = ResourceStrings2.GetString(-231505354);
        this.txSubtoneModeLabel.Size = new System.Drawing.Size(41, 12);
        this.txSubtoneModeLabel.TabIndex = 84;
        this.txSubtoneModeLabel.Text = ResourceStrings2.GetString(-231505371);

        this.txSubtoneModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.txSubtoneModeComboBox.FormattingEnabled = true;
        this.txSubtoneModeComboBox.Location = new System.Drawing.Point(641, 594);
        this.txSubtoneModeComboBox.Name = ResourceStrings2.GetString(-231505390);
        this.txSubtoneModeComboBox.Size = new System.Drawing.Size(150, 20);
        this.txSubtoneModeComboBox.TabIndex = 86;

        this.txSubtoneOptionCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.txSubtoneOptionCheckBox.AutoSize = true;
        this.txSubtoneOptionCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.txSubtoneOptionCheckBox.Location = new System.Drawing.Point(563, 572);
        this.txSubtoneOptionCheckBox.Name = ResourceStrings2.GetString(-231505407);
        this.txSubtoneOptionCheckBox.Size = new System.Drawing.Size(72, 16);
        this.txSubtoneOptionCheckBox.TabIndex = 3;
        this.txSubtoneOptionCheckBox.Text = ResourceStrings2.GetString(-231505291);
        this.txSubtoneOptionCheckBox.UseVisualStyleBackColor = true;

        this.rssiThresholdLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.rssiThresholdLabel.AutoSize = true;
        this.rssiThresholdLabel.Location = new System.Drawing.Point(407, 209);
        this.rssiThresholdLabel.Name = ResourceStrings2.GetString(-231505308);
        this.rssiThresholdLabel.Size = new System.Drawing.Size(29, 12);
        this.rssiThresholdLabel.TabIndex = 2;
        this.rssiThresholdLabel.Text = ResourceStrings2.GetString(-231505326);

        this.rssiThresholdUpDown.Arithmetic = false;
        ((System.Windows.Forms.Control)this.rssiThresholdUpDown).Location = new System.Drawing.Point(442, 205);
        ((System.Windows.Forms.NumericUpDown)this.rssiThresholdUpDown).Maximum = new decimal(new int[] {
        40,
        0,
        0,
        -2147483648});
        this.rssiThresholdUpDown.MaximumText = null;
        ((System.Windows.Forms.NumericUpDown)this.rssiThresholdUpDown).Minimum = new decimal(new int[] {
        130,
        0,
        0,
        -2147483648});
        this.rssiThresholdUpDown.MinimumText = null;
        ((System.Windows.Forms.Control)this.rssiThresholdUpDown).Name = ResourceStrings2.GetString(-231505331);
        ((System.Windows.Forms.Control)this.rssiThresholdUpDown).Size = new System.Drawing.Size(100, 21);
        ((System.Windows.Forms.Control)this.rssiThresholdUpDown).TabIndex = 3;
        ((System.Windows.Forms.NumericUpDown)this.rssiThresholdUpDown).Value = new decimal(new int[] {
        40,
        0,
        0,
        -2147483648});

        this.analogLevelUpDown.Arithmetic = false;
        ((System.Windows.Forms.Control)this.analogLevelUpDown).Location = new System.Drawing.Point(442, 284);
        ((System.Windows.Forms.NumericUpDown)this.analogLevelUpDown).Maximum = new decimal(new int[] {
        15,
        0,
        0,
        0});
        this.analogLevelUpDown.MaximumText = null;
        this.analogLevelUpDown.MinimumText = null;
        ((System.Windows.Forms.Control)this.analogLevelUpDown).Name = ResourceStrings2.GetString(-231505221);
        ((System.Windows.Forms.Control)this.analogLevelUpDown).Size = new System.Drawing.Size(100, 21);
        ((System.Windows.Forms.Control)this.analogLevelUpDown).TabIndex = 3;

        this.systemOptionCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.systemOptionCheckBox.AutoSize = true;
        this.systemOptionCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.systemOptionCheckBox.Location = new System.Drawing.Point(328, 355);
        this.systemOptionCheckBox.Name = ResourceStrings2.GetString(-231505240);
        this.systemOptionCheckBox.Size = new System.Drawing.Size(108, 16);
        this.systemOptionCheckBox.TabIndex = 8;
        this.systemOptionCheckBox.Text = ResourceStrings2.GetString(-231505254);
        this.systemOptionCheckBox.UseVisualStyleBackColor = true;

        this.digitalExtraOptionCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.digitalExtraOptionCheckBox.AutoSize = true;
        this.digitalExtraOptionCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.digitalExtraOptionCheckBox.Location = new System.Drawing.Point(364, 399);
        this.digitalExtraOptionCheckBox.Name = ResourceStrings2.GetString(-231505265);
        this.digitalExtraOptionCheckBox.Size = new System.Drawing.Size(72, 16);
        this.digitalExtraOptionCheckBox.TabIndex = 8;
        this.digitalExtraOptionCheckBox.Text = ResourceStrings2.GetString(-231505164);
        this.digitalExtraOptionCheckBox.UseVisualStyleBackColor = true;

        this.mainLayoutPanel.SetColumnSpan(this.linkGroupBox, 2);
        this.linkGroupBox.Controls.Add(this.linkLayoutPanel);
        this.linkGroupBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.linkGroupBox.Location = new System.Drawing.Point(3, 545);
        this.linkGroupBox.Name = ResourceStrings2.GetString(-231505181);
        this.mainLayoutPanel.SetRowSpan(this.linkGroupBox, 4);
        this.linkGroupBox.Size = new System.Drawing.Size(313, 154);
        this.linkGroupBox.TabIndex = 88;
        this.linkGroupBox.TabStop = false;
        this.linkGroupBox.Text = ResourceStrings2.GetString(-231505196);

        this.linkLayoutPanel.ColumnCount = 2;
        this.linkLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
        this.linkLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        this.linkLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.linkLayoutPanel.Controls.Add(this.linkTypeLabel, 0, 2);
        this.linkLayoutPanel.Controls.Add(this.linkTargetLabel, 0, 3);
        this.linkLayoutPanel.Controls.Add(this.linkEnabledCheckBox, 0, 1);
        this.linkLayoutPanel.Controls.Add(this.linkTypeComboBox, 1, 2);
        this.linkLayoutPanel.Controls.Add(this.linkTargetComboBox, 1, 3);
        this.linkLayoutPanel.Controls.Add(this.linkOptionACheckBox, 0, 4);
        this.linkLayoutPanel.Controls.Add(this.linkOptionBCheckBox, 0, 5);
        this.linkLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.linkLayoutPanel.Location = new System.Drawing.Point(3, 17);
        this.linkLayoutPanel.Name = ResourceStrings2.GetString(-231505201);
        this.linkLayoutPanel.RowCount = 7;
        this.linkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
        this.linkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.linkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.linkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.linkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.linkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
        this.linkLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
        this.linkLayoutPanel.Size = new System.Drawing.Size(307, 134);
        this.linkLayoutPanel.TabIndex = 87;

        this.linkTypeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.linkTypeLabel.AutoSize = true;
        this.linkTypeLabel.Location = new System.Drawing.Point(46, 39);
        this.linkTypeLabel.Name = ResourceStrings2.GetString(-231505609);
        this.linkTypeLabel.Size = new System.Drawing.Size(53, 12);
        this.linkTypeLabel.TabIndex = 0;
        this.linkTypeLabel.Text = ResourceStrings2.GetString(-231505636);

        this.linkTargetLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.linkTargetLabel.AutoSize = true;
        this.linkTargetLabel.Location = new System.Drawing.Point(46, 65);
        this.linkTargetLabel.Name = ResourceStrings2.GetString(-231505653);
        this.linkTargetLabel.Size = new System.Drawing.Size(53, 12);
        this.linkTargetLabel.TabIndex = 1;
        this.linkTargetLabel.Text = ResourceStrings2.GetString(-231505537);

        this.linkEnabledCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.linkEnabledCheckBox.AutoSize = true;
        this.linkEnabledCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.linkEnabledCheckBox.Location = new System.Drawing.Point(51, 13);
        this.linkEnabledCheckBox.Name = ResourceStrings2.GetString(-231505554);
        this.linkEnabledCheckBox.Size = new System.Drawing.Size(48, 16);
        this.linkEnabledCheckBox.TabIndex = 2;
        this.linkEnabledCheckBox.Text = ResourceStrings2.GetString(-231505196);
        this.linkEnabledCheckBox.UseVisualStyleBackColor = true;
        this.linkEnabledCheckBox.CheckedChanged += new System.EventHandler(this.LinkEnabled_CheckedChanged);

        this.linkTypeComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.linkTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.linkTypeComboBox.FormattingEnabled = true;
        this.linkTypeComboBox.Location = new System.Drawing.Point(105, 35);
        this.linkTypeComboBox.Name = ResourceStrings2.GetString(-231505579);
        this.linkTypeComboBox.Size = new System.Drawing.Size(199, 20);
        this.linkTypeComboBox.TabIndex = 3;
        this.linkTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.LinkType_SelectedIndexChanged);

        this.linkTargetComboBox.Dock = System.Windows.Forms.DockStyle.Fill;
        this.linkTargetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.linkTargetComboBox.FormattingEnabled = true;
        this.linkTargetComboBox.Location = new System.Drawing.Point(105, 61);
        this.linkTargetComboBox.Name = ResourceStrings2.GetString(-231505478);
        this.linkTargetComboBox.Size = new System.Drawing.Size(199, 20);
        this.linkTargetComboBox.TabIndex = 4;

        this.linkOptionACheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.linkOptionACheckBox.AutoSize = true;
        this.linkOptionACheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.linkOptionACheckBox.Location = new System.Drawing.Point(15, 87);
        this.linkOptionACheckBox.Name = ResourceStrings2.GetString(-231505490);
        this.linkOptionACheckBox.Size = new System.Drawing.Size(84, 16);
        this.linkOptionACheckBox.TabIndex = 2;
        this.linkOptionACheckBox.Text = ResourceStrings2.GetString(-231505516);
        this.linkOptionACheckBox.UseVisualStyleBackColor = true;

        this.linkOptionBCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.linkOptionBCheckBox.AutoSize = true;
        this.linkOptionBCheckBox.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.linkOptionBCheckBox.Location = new System.Drawing.Point(3, 109);
        this.linkOptionBCheckBox.Name = ResourceStrings2.GetString(-231505531);
        this.linkOptionBCheckBox.Size = new System.Drawing.Size(96, 16);
        this.linkOptionBCheckBox.TabIndex = 2;
        this.linkOptionBCheckBox.Text = ResourceStrings2.GetString(-231505428);
        this.linkOptionBCheckBox.UseVisualStyleBackColor = true;

        this.contactLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.contactLabel.AutoSize = true;
        this.contactLabel.Location = new System.Drawing.Point(558, 497);
        this.contactLabel.Name = ResourceStrings2.GetString(-231505441);
        this.contactLabel.Size = new System.Drawing.Size(77, 12);
        this.contactLabel.TabIndex = 23;
        this.contactLabel.Text = ResourceStrings2.GetString(-231505465);

        this.contactComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.contactComboBox.FormattingEnabled = true;
        this.contactComboBox.Location = new System.Drawing.Point(641, 493);
        this.contactComboBox.Name = ResourceStrings2.GetString(-231505878);
        this.contactComboBox.Size = new System.Drawing.Size(220, 20);
        this.contactComboBox.TabIndex = 5;
        this.contactComboBox.SelectedIndexChanged += new System.EventHandler(this.Contact_SelectedIndexChanged);

        this.rxSubtoneModeLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.rxSubtoneModeLabel.AutoSize = true;
        this.rxSubtoneModeLabel.Location = new System.Drawing.Point(57, 497);
        this.rxSubtoneModeLabel.Name = ResourceStrings2.GetString(-231505902);
        this.rxSubtoneModeLabel.Size = new System.Drawing.Size(53, 12);
        this.rxSubtoneModeLabel.TabIndex = 83;
        this.rxSubtoneModeLabel.Text = ResourceStrings2.GetString(-231505919);

        this.rxSubtoneModeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.rxSubtoneModeComboBox.FormattingEnabled = true;
        this.rxSubtoneModeComboBox.Location = new System.Drawing.Point(116, 493);
        this.rxSubtoneModeComboBox.Name = ResourceStrings2.GetString(-231505808);
        this.rxSubtoneModeComboBox.Size = new System.Drawing.Size(150, 20);
        this.rxSubtoneModeComboBox.TabIndex = 85;

        this.toneActionLabel.Anchor = System.Windows.Forms.AnchorStyles.Right;
        this.toneActionLabel.AutoSize = true;
        this.toneActionLabel.Location = new System.Drawing.Point(57, 523);
        this.toneActionLabel.Name = ResourceStrings2.GetString(-231505809);
        this.toneActionLabel.Size = new System.Drawing.Size(53, 12);
        this.toneActionLabel.TabIndex = 73;
        this.toneActionLabel.Text = ResourceStrings2.GetString(-231505838);

        this.toneActionComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.toneActionComboBox.FormattingEnabled = true;
        this.toneActionComboBox.Location = new System.Drawing.Point(116, 519);
        this.toneActionComboBox.Name = ResourceStrings2.GetString(-231505855);
        this.toneActionComboBox.Size = new System.Drawing.Size(200, 20);
        this.toneActionComboBox.TabIndex = 2;

        this.titleLabel.BackColor = System.Drawing.Color.Silver;
        this.titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
        this.titleLabel.Font = new System.Drawing.Font(ResourceStrings2.GetString(-231503244), 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
        this.titleLabel.Location = new System.Drawing.Point(0, 0);
        this.titleLabel.Name = ResourceStrings2.GetString(-231503155);
        this.titleLabel.Size = new System.Drawing.Size(864, 21);
        this.titleLabel.TabIndex = 0;
        this.titleLabel.Text = ResourceStrings2.GetString(-231505740);
        this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
        this.Controls.Add(this.mainLayoutPanel);
        this.Controls.Add(this.titleLabel);
        this.DoubleBuffered = true;
        this.Name = ResourceStrings2.GetString(-231505745);
        this.Size = new System.Drawing.Size(864, 743);
        this.Load += new System.EventHandler(this.OnPanelLoad);
        this.Validated += new System.EventHandler(this.OnPanelValidated);

        this.mainLayoutPanel.ResumeLayout(false);
        this.mainLayoutPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.colorCodeUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.customValueUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.rssiThresholdUpDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.analogLevelUpDown)).EndInit();
        this.linkGroupBox.ResumeLayout(false);
        this.linkLayoutPanel.ResumeLayout(false);
        this.linkLayoutPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.linkTargetBindingSource)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Holds non-control components, here the link target binding source, and is disposed in
    /// Dispose.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.TableLayoutPanel mainLayoutPanel;
    private System.Windows.Forms.Label titleLabel;
    private System.Windows.Forms.Label colorCodeLabel;
    private System.Windows.Forms.Label rxHeaderLabel;
    private System.Windows.Forms.Label txHeaderLabel;
    private System.Windows.Forms.Button applyOffsetButton;
    private System.Windows.Forms.Label rxFrequencyLabel;
    private System.Windows.Forms.Label txFrequencyLabel;
    private System.Windows.Forms.Label customModeLabel;
    private System.Windows.Forms.ComboBox customModeComboBox;
    private System.Windows.Forms.Label offsetLabel;
    /// <summary>
    /// The two frequency boxes and the offset box are matched by reference in ProcessCmdKey and
    /// Frequency_Validating, so replacing these instances would bypass that filtering.
    /// </summary>
    private System.Windows.Forms.TextBox rxFrequencyTextBox;
    private System.Windows.Forms.TextBox txFrequencyTextBox;
    /// <summary>
    /// The code casts these up-down controls to NumericUpDown for Value, Minimum and Maximum and to
    /// Control for layout properties.
    /// </summary>
    private JALBETIX.Windows.Forms.ExNumericUpDown colorCodeUpDown;
    private System.Windows.Forms.Label analogModeLabel;
    private System.Windows.Forms.ComboBox analogModeComboBox;
    private System.Windows.Forms.TextBox offsetTextBox;
    private System.Windows.Forms.Label analogLevelLabel;
    private System.Windows.Forms.Label rxSubtoneLabel;
    private System.Windows.Forms.ComboBox rxSubtoneComboBox;
    private System.Windows.Forms.Label txSubtoneLabel;
    private System.Windows.Forms.ComboBox txSubtoneComboBox;
    private System.Windows.Forms.Label toneActionLabel;
    private System.Windows.Forms.ComboBox toneActionComboBox;
    private System.Windows.Forms.CheckBox txSubtoneOptionCheckBox;
    private System.Windows.Forms.Label channelTypeLabel;
    private System.Windows.Forms.ComboBox channelTypeComboBox;
    private System.Windows.Forms.Label rxSubtoneModeLabel;
    private System.Windows.Forms.Label txSubtoneModeLabel;
    private System.Windows.Forms.ComboBox rxSubtoneModeComboBox;
    private System.Windows.Forms.ComboBox txSubtoneModeComboBox;
    private System.Windows.Forms.Label bandwidthLabel;
    private System.Windows.Forms.ComboBox bandwidthComboBox;
    private System.Windows.Forms.Label analogChoiceLabel;
    private System.Windows.Forms.Label primaryLinkLabel;
    private System.Windows.Forms.Label secondaryLinkLabel;
    private System.Windows.Forms.Label preferredModeLabel;
    private System.Windows.Forms.ComboBox analogChoiceComboBox;
    private System.Windows.Forms.ComboBox primaryLinkComboBox;
    private System.Windows.Forms.ComboBox secondaryLinkComboBox;
    private System.Windows.Forms.ComboBox preferredModeComboBox;
    private System.Windows.Forms.Label txModeLabel;
    private System.Windows.Forms.ComboBox txModeComboBox;
    private System.Windows.Forms.CheckBox commonOptionCheckBox;
    private System.Windows.Forms.CheckBox digitalOptionCheckBox;
    private System.Windows.Forms.CheckBox analogOptionCheckBox;
    private System.Windows.Forms.Label customValueLabel;
    private JALBETIX.Windows.Forms.ExNumericUpDown customValueUpDown;
    private System.Windows.Forms.Label rssiThresholdLabel;
    private JALBETIX.Windows.Forms.ExNumericUpDown rssiThresholdUpDown;
    private JALBETIX.Windows.Forms.ExNumericUpDown analogLevelUpDown;
    private System.Windows.Forms.CheckBox systemOptionCheckBox;
    private System.Windows.Forms.CheckBox digitalExtraOptionCheckBox;
    private System.Windows.Forms.TableLayoutPanel linkLayoutPanel;
    private System.Windows.Forms.GroupBox linkGroupBox;
    private System.Windows.Forms.Label linkTypeLabel;
    private System.Windows.Forms.Label linkTargetLabel;
    private System.Windows.Forms.CheckBox linkEnabledCheckBox;
    private System.Windows.Forms.ComboBox linkTypeComboBox;
    private System.Windows.Forms.ComboBox linkTargetComboBox;
    private System.Windows.Forms.CheckBox linkOptionACheckBox;
    private System.Windows.Forms.CheckBox linkOptionBCheckBox;
    /// <summary>
    /// Sits between linkTargetComboBox and whichever list the current link type selects; swapping
    /// its DataSource and resetting it changes the choices without rebinding the combo.
    /// </summary>
    private System.Windows.Forms.BindingSource linkTargetBindingSource;
    private System.Windows.Forms.Label contactLabel;
    private System.Windows.Forms.ComboBox contactComboBox;
}
