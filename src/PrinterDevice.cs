/*
 * Implements ChannelHost for a printer device. The device builds a feature registry, a node store,
 * a component tree, a context and options, then exposes them through five getters; SetComponents
 * can swap in another tree. Creation order matters: the feature registry is made before the
 * component tree, because the tree's constructor reads the item display count back through the
 * device's GetFeatureSet. The tree starts with its refresh flag set, which
 * PackingUtils.RefreshComponentFlags checks and clears. The registry keeps its flag objects in
 * static fields shared by every device, and most of them return constant answers.
 */
using System;
using JALBETIX.IO;

internal sealed partial class PrinterDevice : ChannelHost
{
 /// <summary>
 /// Read by the ComponentTree constructor through GetFeatureSet, so it must be assigned before that
 /// tree is built.
 /// </summary>
 private PrinterDevice.FeatureRegistry featureRegistry;
 private PrinterDevice.NodeStore nodeStore;
 private PrinterDevice.ComponentTree componentTree;
 private ContextHolder context;
 private PrinterDevice.ConfigOptions options;
 /// <summary>
 /// When initialize is false, the tree is still fully built but its Initialize method is not run.
 /// </summary>
 public PrinterDevice(ProductInfo productInfo, BandLimits bandLimits, ChannelBase channel, bool initialize, PrinterDevice.ConfigOptions options = null)
 {
  // Must stay ahead of the ComponentTree construction. That constructor calls
  // device.GetFeatureSet().GetItemDisplayCount() on this object, and it would throw
  // NullReferenceException while featureRegistry is still null.
  this.featureRegistry = new PrinterDevice.FeatureRegistry();
  this.nodeStore = new PrinterDevice.NodeStore();
  // Passing this makes the device the tree's owner and gives the tree access to the feature
  // registry set just above.
  this.componentTree = new PrinterDevice.ComponentTree(this, productInfo, bandLimits, channel);
  this.context = new ContextHolder();
  // A null options argument, which is the default, is replaced by a fresh ConfigOptions, so
  // GetOptions returns an object even when the caller passes none.
  if (options != null)
  {
   this.options = options;
  }
  else
  {
   this.options = new PrinterDevice.ConfigOptions();
  }
  // Initialize runs only after the constructor has finished, so the header, slots, buffer and
  // entries it sets up are already in place.
  if (initialize)
  {
   this.componentTree.Initialize();
  }
 }
 /// <summary>
 /// Returns the same registry object on every call; the ComponentTree constructor relies on it to
 /// size its slot array.
 /// </summary>
 public override FeatureSetBase GetFeatureSet()
 {
  return this.featureRegistry;
 }
 public override NodeCollection GetNodes()
 {
  return this.nodeStore;
 }
 public override ComponentHost GetComponents()
 {
  return this.componentTree;
 }
 /// <summary>
 /// The as cast gives null for a host that is not a ComponentTree, and GetComponents then returns
 /// null instead of the previous tree.
 /// </summary>
 public override void SetComponents(ComponentHost components)
 {
  this.componentTree = (components as PrinterDevice.ComponentTree);
 }
 public override ContextHolder GetContext()
 {
  return this.context;
 }
 public override OptionsBase GetOptions()
 {
  return this.options;
 }
 private sealed partial class ComponentTree : ComponentHost
 {
  private PrinterDevice.ComponentTree.ProductNameItem productNameItem;
  /// <summary>
  /// Assigned in the constructor, with a length taken from the owner's feature set.
  /// </summary>
  private PrinterDevice.ComponentTree.SlotArray slotArray;
  private PrinterDevice.ComponentTree.LabelItem labelItem;
  /// <summary>
  /// Builds the tree in dependency order. The owner comes first, then the header, which the
  /// GetHeader calls below need, then the collections that later steps add to.
  /// </summary>
  public ComponentTree(ChannelHost device, ProductInfo productInfo, BandLimits bandLimits, ChannelBase channel)
  {
   this.SetOwner(device);
   // Starting as pending makes the first PackingUtils.RefreshComponentFlags call on this host
   // recompute every buffer item's Referenced flag. Without it, that call would return early and
   // change nothing.
   this.SetRefreshPending(true);
   // The header must exist before the two GetHeader calls that follow, which attach the band
   // limits and the channel to it.
   this.SetHeader(new DeviceHeader(productInfo));
   this.GetHeader().SetBandLimits(bandLimits);
   this.GetHeader().SetChannel(channel);
   // The descriptor carries the product's display name, taken from productInfo.
   this.SetDescriptor(new PrinterDevice.ComponentTree.ProductNameItem(productInfo.ProductNameDisp));
   // The slot count comes from the owner's feature set, so featureRegistry must already be
   // assigned. The value must be at least 3, because SlotArray writes slots 0 to 2.
   this.slotArray = new PrinterDevice.ComponentTree.SlotArray(device.GetFeatureSet().GetItemDisplayCount());
   this.SetPlacement(new Placement());
   this.SetSink(new ChannelSink());
   this.SetDeviceNames(new DeviceNames());
   // The buffer and the entry collection below get the same two resource strings and the same 1600
   // argument. The buffer begins with one DeviceEntry, which can only be added after SetBuffer,
   // since GetBuffer returns what was set here.
   this.SetBuffer(new BufferedChannel(ResourceStrings.GetString(1326), ResourceStrings.GetString(1327), 1600));
   this.GetBuffer().Add(new DeviceEntry());
   this.SetEntries(new EntryCollection(ResourceStrings.GetString(1326), ResourceStrings.GetString(1327), 1600));
   // CreateEntry is called on the collection set just above, so SetEntries must come before this
   // line.
   this.GetEntries().Add(this.GetEntries().CreateEntry(ComponentIndex.Main));
  }
  internal sealed class LabelItem : LabelBase
  {
   /// <summary>
   /// The label keeps text as its text and rightIndex as its index.
   /// </summary>
   public LabelItem(string text, int leftIndex, int rightIndex)
   {
    this.SetText(text);
    this.SetIndex(rightIndex);
   }
  }
  internal sealed class SlotArray : ItemList
  {
   /// <summary>
   /// Sets the count to 1000 whatever itemDispCount is, and fills every slot with a new ChannelSlot
   /// so that no slot is null. It then gives the first three slots a source and target of 0. An
   /// itemDispCount below 3 throws IndexOutOfRangeException at the first of those writes.
   /// </summary>
   public SlotArray(int itemDispCount)
   {
    this.SetCount(1000);
    this.SetSlots(new ChannelSlot[itemDispCount]);
    for (int i = 0; i < itemDispCount; i++)
    {
     this.GetSlots()[i] = new ChannelSlot();
    }
    this.GetSlots()[0].SetSource(0);
    this.GetSlots()[0].SetTarget(0);
    this.GetSlots()[1].SetSource(0);
    this.GetSlots()[1].SetTarget(0);
    this.GetSlots()[2].SetSource(0);
    this.GetSlots()[2].SetTarget(0);
   }
  }
  internal sealed class ServiceContainer : ModuleSet
  {
   /// <summary>
   /// Each construction fills all nine module properties with new instances, so two containers
   /// never share a module object.
   /// </summary>
   public ServiceContainer()
   {
    this.Transport = new TransportModule();
    this.Protocol = new ProtocolModule();
    this.Session = new SessionModule();
    this.Channel = new InkMonitor();
    this.Monitor = new MonitorModule();
    this.Recorder = new MediaTray();
    this.Parser = new ParserModule();
    this.Sampler = new SamplerModule();
    this.Updater = new RuntimeOptions();
   }
  }
 }
 private sealed partial class FeatureRegistry : FeatureSetBase
 {
  /// <summary>
  /// Every field in this block is static. Each one is created once for the FeatureRegistry type and
  /// shared by the registry of every PrinterDevice, so state held in any of them is seen by all
  /// devices.
  /// </summary>
  private static PrinterDevice.FeatureRegistry.DiagnosticSettings diagnosticSettings = new PrinterDevice.FeatureRegistry.DiagnosticSettings();
  private static PrinterDevice.FeatureRegistry.ModeFeatureSet modeFeatures = new PrinterDevice.FeatureRegistry.ModeFeatureSet();
  private static PrinterDevice.FeatureRegistry.DefaultSettingsProvider defaultSettingsProvider = new PrinterDevice.FeatureRegistry.DefaultSettingsProvider();
  private static PrinterDevice.FeatureRegistry.SelectableToggle selectableToggle = new PrinterDevice.FeatureRegistry.SelectableToggle();
  private static PrinterDevice.FeatureRegistry.ActiveFeatureSet activeFeatures = new PrinterDevice.FeatureRegistry.ActiveFeatureSet();
  private static PrinterDevice.FeatureRegistry.ConversionFlags conversionFlags = new PrinterDevice.FeatureRegistry.ConversionFlags();
  private static PrinterDevice.FeatureRegistry.InteractionFlags interactionFlags = new PrinterDevice.FeatureRegistry.InteractionFlags();
  private static PrinterDevice.FeatureRegistry.StyleFlags styleFlags = new PrinterDevice.FeatureRegistry.StyleFlags();
  private static PrinterDevice.FeatureRegistry.CacheFeatureSet cacheFeatures = new PrinterDevice.FeatureRegistry.CacheFeatureSet();
  private static PrinterDevice.FeatureRegistry.ScanFeatureSet scanFeatures = new PrinterDevice.FeatureRegistry.ScanFeatureSet();
  private static PrinterDevice.FeatureRegistry.CopyFeatureSet copyFeatures = new PrinterDevice.FeatureRegistry.CopyFeatureSet();
  private static PrinterDevice.FeatureRegistry.AttributeSet attributeSet = new PrinterDevice.FeatureRegistry.AttributeSet();
  private static PrinterDevice.FeatureRegistry.FaxFeatureSet faxFeatures = new PrinterDevice.FeatureRegistry.FaxFeatureSet();
  private static PrinterDevice.FeatureRegistry.ExtendedFeatureSet extendedFeatures = new PrinterDevice.FeatureRegistry.ExtendedFeatureSet();
  private static PrinterDevice.FeatureRegistry.ScanPrintFlags scanPrintFlags = new PrinterDevice.FeatureRegistry.ScanPrintFlags();
  private static PrinterDevice.FeatureRegistry.ExpandableFlags expandableFlags = new PrinterDevice.FeatureRegistry.ExpandableFlags();
  private static PrinterDevice.FeatureRegistry.ColumnFlags columnFlags = new PrinterDevice.FeatureRegistry.ColumnFlags();
  /// <summary>
  /// Declared as FeatureSource but holds a DefaultFeatureSource, so calls to its virtual members
  /// reach that subclass.
  /// </summary>
  private static FeatureSource featureSource = new PrinterDevice.FeatureRegistry.DefaultFeatureSource();
  private static ProfileStore profileStore = new ProfileStore();
  private static OptionBase defaultOption = new OptionBase();
  /// <summary>
  /// firstOptional and secondOptional are two separate OptionalFlags objects, typed as OptionBase,
  /// and each answers false to IsOptional.
  /// </summary>
  private static OptionBase firstOptional = new PrinterDevice.FeatureRegistry.OptionalFlags();
  private static OptionBase secondOptional = new PrinterDevice.FeatureRegistry.OptionalFlags();
  private static ScanSettings scanSettings = new ScanSettings();
  private static PaperSettings paperSettings = new PaperSettings();
  private static InkSettings inkSettings = new InkSettings();
  private static PrintSettings printSettings = new PrintSettings();
  private static DeviceCatalog deviceCatalog = new DeviceCatalog();
  /// <summary>
  /// flagBase and toggle are plain base-class instances, so their queries give the base behaviour
  /// instead of any override defined here.
  /// </summary>
  private static FlagBase flagBase = new FlagBase();
  private static ToggleBase toggle = new ToggleBase();
  /// <summary>
  /// IsHidden is the only query here that returns false; every other bool override returns true,
  /// whatever the device's state.
  /// </summary>
  internal sealed class ExtendedFeatureSet : CompChModeFeatures
  {
   public override bool IsHidden()
   {
    return false;
   }
   public override bool IsSortable()
   {
    return true;
   }
   public override bool IsReadable()
   {
    return true;
   }
   public override bool IsWritable()
   {
    return true;
   }
   public override bool IsSearchable()
   {
    return true;
   }
   public override bool IsVisible()
   {
    return true;
   }
   public override bool IsFilterable()
   {
    return true;
   }
   public override bool IsNullable()
   {
    return true;
   }
   /// <summary>
   /// Returns a new DefaultValue on each call, so two callers never share one default object.
   /// </summary>
   public override Converter CreateDefaultValue()
   {
    return new DefaultValue();
   }
   public override bool IsEditable()
   {
    return true;
   }
  }
  /// <summary>
  /// All three status queries return true as constants; nothing here reads device state.
  /// </summary>
  internal sealed class ActiveFeatureSet : StatusBase
  {
   public override bool HasErrors()
   {
    return true;
   }
   public override bool IsLocked()
   {
    return true;
   }
   public override bool IsBusy()
   {
    return true;
   }
  }
  /// <summary>
  /// Each of its eight overrides, from IsCached to IsArchived, returns true.
  /// </summary>
  internal sealed class CacheFeatureSet : SettingBase
  {
   public override bool IsCached()
   {
    return true;
   }
   public override bool IsLogged()
   {
    return true;
   }
   public override bool IsTracked()
   {
    return true;
   }
   public override bool IsAuditable()
   {
    return true;
   }
   public override bool IsVersioned()
   {
    return true;
   }
   public override bool IsLocked()
   {
    return true;
   }
   public override bool IsShared()
   {
    return true;
   }
   public override bool IsArchived()
   {
    return true;
   }
  }
  /// <summary>
  /// IsDisabled is its only override and returns false.
  /// </summary>
  internal sealed class DisabledToggle : ToggleBase
  {
   public override bool IsDisabled()
   {
    return false;
   }
  }
  /// <summary>
  /// Reports true for both the dirty and the selectable query.
  /// </summary>
  internal sealed class SelectableToggle : SelectionBase
  {
   public override bool IsDirty()
   {
    return true;
   }
   public override bool IsSelectable()
   {
    return true;
   }
  }
  /// <summary>
  /// Backs firstOptional and secondOptional; its single override, IsOptional, returns false.
  /// </summary>
  internal sealed class OptionalFlags : OptionBase
  {
   public override bool IsOptional()
   {
    return false;
   }
  }
  /// <summary>
  /// Its single override, IsMandatory, returns false.
  /// </summary>
  internal sealed class MandatoryFlags : FlagBase
  {
   public override bool IsMandatory()
   {
    return false;
   }
  }
  /// <summary>
  /// Backs expandableFlags; IsExpandable returns true.
  /// </summary>
  internal sealed class ExpandableFlags : ExpandableBase
  {
   public override bool IsExpandable()
   {
    return true;
   }
  }
  /// <summary>
  /// Backs attributeSet; all fourteen overrides, from IsCompact to IsNumeric, return true.
  /// </summary>
  internal sealed class AttributeSet : AttributeBase
  {
   public override bool IsCompact()
   {
    return true;
   }
   public override bool IsSortable()
   {
    return true;
   }
   public override bool IsSerializable()
   {
    return true;
   }
   public override bool IsCloneable()
   {
    return true;
   }
   public override bool IsComparable()
   {
    return true;
   }
   public override bool IsFormattable()
   {
    return true;
   }
   public override bool IsIndexed()
   {
    return true;
   }
   public override bool IsVisible()
   {
    return true;
   }
   public override bool IsEquatable()
   {
    return true;
   }
   public override bool IsConvertible()
   {
    return true;
   }
   public override bool IsAggregable()
   {
    return true;
   }
   public override bool IsRangeBound()
   {
    return true;
   }
   public override bool IsPersistent()
   {
    return true;
   }
   public override bool IsNumeric()
   {
    return true;
   }
  }
  /// <summary>
  /// Backs modeFeatures; all eighteen overrides, from IsGroupable to IsFoldable, return true.
  /// </summary>
  internal sealed class ModeFeatureSet : ModeBase
  {
   public override bool IsGroupable()
   {
    return true;
   }
   public override bool IsNotifiable()
   {
    return true;
   }
   public override bool IsValidatable()
   {
    return true;
   }
   public override bool IsTranslatable()
   {
    return true;
   }
   public override bool IsExportable()
   {
    return true;
   }
   public override bool IsCopyable()
   {
    return true;
   }
   public override bool IsMergeable()
   {
    return true;
   }
   public override bool IsSplittable()
   {
    return true;
   }
   public override bool IsSortableByKey()
   {
    return true;
   }
   public override bool IsPageable()
   {
    return true;
   }
   public override bool IsScrollable()
   {
    return true;
   }
   public override bool IsZoomable()
   {
    return true;
   }
   public override bool IsRotatable()
   {
    return true;
   }
   public override bool IsResizable()
   {
    return true;
   }
   public override bool IsMovable()
   {
    return true;
   }
   public override bool IsDraggable()
   {
    return true;
   }
   public override bool IsFilterable()
   {
    return true;
   }
   public override bool IsFoldable()
   {
    return true;
   }
  }
  /// <summary>
  /// Declared public, unlike the other nested flag classes. All four diagnostic queries return
  /// true.
  /// </summary>
  public sealed class DiagnosticSettings : DiagnosticBase
  {
   public override bool IsEnabled()
   {
    return true;
   }
   public override bool IsTraceable()
   {
    return true;
   }
   public override bool IsMetered()
   {
    return true;
   }
   public override bool IsThrottled()
   {
    return true;
   }
  }
  /// <summary>
  /// Backs scanPrintFlags; both the print and the scan query return true.
  /// </summary>
  internal sealed class ScanPrintFlags : FeatureSwitches
  {
   public override bool IsPrintable()
   {
    return true;
   }
   public override bool IsScannable()
   {
    return true;
   }
  }
  /// <summary>
  /// Backs conversionFlags; its three overrides return true.
  /// </summary>
  internal sealed class ConversionFlags : ConversionBase
  {
   public override bool IsConvertible()
   {
    return true;
   }
   public override bool IsPrefixed()
   {
    return true;
   }
   public override bool IsSuffixed()
   {
    return true;
   }
  }
  /// <summary>
  /// Backs styleFlags; every override in this class returns true, with no reference to any
  /// element's real style.
  /// </summary>
  internal sealed class StyleFlags : StyleBase
  {
   public override bool IsBold()
   {
    return true;
   }
   public override bool IsItalic()
   {
    return true;
   }
   public override bool IsUnderlined()
   {
    return true;
   }
   public override bool IsStriked()
   {
    return true;
   }
   public override bool IsCentered()
   {
    return true;
   }
   public override bool IsJustified()
   {
    return true;
   }
   public override bool IsWrapped()
   {
    return true;
   }
   public override bool IsClipped()
   {
    return true;
   }
   public override bool IsPadded()
   {
    return true;
   }
   public override bool IsBordered()
   {
    return true;
   }
   public override bool IsShaded()
   {
    return true;
   }
   public override bool IsGlowing()
   {
    return true;
   }
   public override bool IsShadowed()
   {
    return true;
   }
   public override bool IsOutlined()
   {
    return true;
   }
   public override bool IsRounded()
   {
    return true;
   }
   public override bool IsDashed()
   {
    return true;
   }
   public override bool IsDotted()
   {
    return true;
   }
   public override bool IsSolid()
   {
    return true;
   }
   public override bool IsTransparent()
   {
    return true;
   }
   public override bool IsOpaque()
   {
    return true;
   }
   public override bool IsVisible()
   {
    return true;
   }
   public override bool IsSelected()
   {
    return true;
   }
   public override bool IsFocused()
   {
    return true;
   }
   public override bool IsHovered()
   {
    return true;
   }
   public override bool IsPressed()
   {
    return true;
   }
   public override bool IsChecked()
   {
    return true;
   }
   public override bool IsExpanded()
   {
    return true;
   }
   public override bool IsCollapsed()
   {
    return true;
   }
   public override bool IsPinned()
   {
    return true;
   }
   public override bool IsSticky()
   {
    return true;
   }
   public override bool IsFloating()
   {
    return true;
   }
   public override bool IsDocked()
   {
    return true;
   }
   public override bool IsAnchored()
   {
    return true;
   }
   public override bool IsTethered()
   {
    return true;
   }
   public override bool IsLinked()
   {
    return true;
   }
   public override bool IsGrouped()
   {
    return true;
   }
   public override bool IsNested()
   {
    return true;
   }
   public override bool IsTagged()
   {
    return true;
   }
   public override bool IsMarked()
   {
    return true;
   }
   public override bool IsFlagged()
   {
    return true;
   }
  }
  /// <summary>
  /// Each provider instance builds its own DefaultFlags with both arguments true; the empty
  /// constructor adds nothing to that.
  /// </summary>
  internal sealed class DefaultSettingsProvider : DefaultsBase
  {
   private DefaultFlags defaultFlags = new DefaultFlags(true, true);
   public DefaultSettingsProvider()
   {
   }
  }
  /// <summary>
  /// Backs interactionFlags; its three overrides return true.
  /// </summary>
  internal sealed class InteractionFlags : InteractionBase
  {
   public override bool IsInteractive()
   {
    return true;
   }
   public override bool IsAnimated()
   {
    return true;
   }
   public override bool IsFocusable()
   {
    return true;
   }
  }
  /// <summary>
  /// Derives from AccessPolicy and backs columnFlags; all fourteen access queries, CanOpen
  /// included, return true.
  /// </summary>
  internal sealed class ColumnFlags : AccessPolicy
  {
   public override bool CanOpen()
   {
    return true;
   }
   public override bool IsExpired()
   {
    return true;
   }
   public override bool IsLocked()
   {
    return true;
   }
   public override bool IsHidden()
   {
    return true;
   }
   public override bool IsReadOnly()
   {
    return true;
   }
   public override bool IsDisabled()
   {
    return true;
   }
   public override bool HasPendingChanges()
   {
    return true;
   }
   public override bool IsSuspended()
   {
    return true;
   }
   public override bool IsArchived()
   {
    return true;
   }
   public override bool IsDeleted()
   {
    return true;
   }
   public override bool IsPinned()
   {
    return true;
   }
   public override bool IsShared()
   {
    return true;
   }
   public override bool IsFrozen()
   {
    return true;
   }
   public override bool IsTrial()
   {
    return true;
   }
  }
 }
}
