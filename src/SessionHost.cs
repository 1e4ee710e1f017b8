internal sealed partial class SessionHost : ChannelHost
{
	private FeatureSetBase features;
	private SessionRegistry registry;
	private Session session;
	private ContextHolder context;
	private OptionsBase options;

	/// <summary>
	/// Null features, context or options fall back to the built-in defaults, so every property
	/// below is non-null after construction.
	/// </summary>
	public SessionHost(ProductInfo product, BandLimits limits, ChannelBase channel, bool initialize, FeatureSetBase features = null, ContextHolder context = null, OptionsBase options = null)
	{
		if (features == null)
		{
			this.features = new DefaultStore();
		}
		else
		{
			this.features = features;
		}
		// Features must be set before the Session is created, because the Session constructor reads
		// owner.GetFeatureSet().GetItemDisplayCount() to size its slot buffer.
		if (options == null)
		{
			this.options = new DefaultFormatter();
		}
		else
		{
			this.options = options;
		}
		if (context == null)
		{
			this.context = new DefaultCodec();
		}
		else
		{
			this.context = context;
		}
		// The registry and the session are created fresh for each host and are not shared between
		// instances.
		registry = new SessionRegistry();
		// Passing this hands the session a host whose Features, Context and Options are already
		// set.
		session = new Session(this, product, limits, channel);
		// With initialize false the session is only constructed, and the caller decides when
		// Initialize runs.
		if (initialize)
		{
			session.Initialize();
		}
	}

	public override FeatureSetBase GetFeatureSet()
	{
		return features;
	}

	public override NodeCollection GetNodes()
	{
		return registry;
	}

	/// <summary>
	/// The setter keeps only a Session, so any other ComponentHost stores null.
	/// </summary>
	public override ComponentHost GetComponents()
	{
		return session;
	}

	public override void SetComponents(ComponentHost value)
	{
		session = value as Session;
	}

	public override ContextHolder GetContext()
	{
		return context;
	}

	public override OptionsBase GetOptions()
	{
		return options;
	}

	internal partial class DefaultStore : FeatureSetBase
	{
		private static FiveFlagRule fiveFlagRule = new FiveFlagRule();
		private static BasicRule basicRule = new BasicRule();
		private static ChannelRule channelRule = new ChannelRule();
		private static PairedFlagRule pairedFlagRule = new PairedFlagRule();
		private static TrueRule trueRule = new TrueRule();
		private static ThreeFlagRule threeFlagRule = new ThreeFlagRule();
		private static EightFlagRule eightFlagRule = new EightFlagRule();
		private static FourFlagRule fourFlagRule = new FourFlagRule();
		private static DisplayRule displayRule = new DisplayRule();
		private static ValueRule valueRule = new ValueRule();
		private static DualTrueRule dualTrueRule = new DualTrueRule();
		private static TwoChoiceRule twoChoiceRule = new TwoChoiceRule();
		private static TwoOptionRule twoOptionRule = new TwoOptionRule();
		private static TwoFlagRule twoFlagRule = new TwoFlagRule();
		private static ConstantTrueRule constantTrueRule = new ConstantTrueRule();
		private static ConstantFalseRule constantFalseRule = new ConstantFalseRule();
		private static TimerRule timerRule = new TimerRule();
		private static EighteenFlagRule eighteenFlagRule = new EighteenFlagRule();
		private static KeyRule keyRule = new KeyRule();
		private static OptionBase firstOption = new OptionBase();
		private static OptionBase secondOption = new OptionBase();
		private static OptionBase thirdOption = new OptionBase();
		private static ScanSettings scanSettings = new ScanSettings();
		private static ProfileStore profileStore = new ProfileStore();
		private static StyleBase styleBase = new StyleBase();
		private static SettingBase settingBase = new SettingBase();
		private static MemorySettings memorySettings = new MemorySettings();
		private static ExtraSettings extraSettings = new ExtraSettings();
		private static PrintSettings printSettings = new PrintSettings();
		private static DeviceCatalog deviceCatalog = new DeviceCatalog();

		/// <summary>
		/// Reports enabled in all cases, with no dependence on device state.
		/// </summary>
		internal sealed class ConstantTrueRule : ToggleBase
		{
			public override bool IsEnabled
			{
				get { return true; }
			}
		}

		internal sealed class DualTrueRule : SelectionBase
		{
			public override bool AllowSelect
			{
				get { return true; }
			}

			public override bool AllowMultiSelect
			{
				get { return true; }
			}
		}

		/// <summary>
		/// Reports unset in all cases, the fixed opposite of ConstantTrueRule.
		/// </summary>
		internal sealed class ConstantFalseRule : FlagBase
		{
			public override bool IsSet
			{
				get { return false; }
			}
		}

		internal sealed class TrueRule : ExpandableBase
		{
			public override bool IsExpandable()
			{
				return true;
			}
		}

		public sealed class FiveFlagRule : DiagnosticBase
		{
			public override bool CanRead
			{
				get { return true; }
			}

			public override bool CanWrite
			{
				get { return true; }
			}

			public override bool CanCheck
			{
				get { return true; }
			}

			public override bool CanReset
			{
				get { return true; }
			}

			public override bool CanExport
			{
				get { return true; }
			}
		}

		internal sealed class ThreeFlagRule : FeatureSwitches
		{
			public override bool IsFirstEnabled
			{
				get { return true; }
			}

			public override bool IsSecondEnabled
			{
				get { return true; }
			}

			public override bool IsThirdEnabled
			{
				get { return true; }
			}
		}

		/// <summary>
		/// Both default flags are fixed to true when the rule is built.
		/// </summary>
		internal sealed class PairedFlagRule : DefaultsBase
		{
			private DefaultFlags flags = new DefaultFlags(true, true);

			public PairedFlagRule()
			{
			}
		}

		internal sealed class TwoFlagRule : ConversionBase
		{
			public override bool CanConvert
			{
				get { return true; }
			}

			public override bool CanRevert
			{
				get { return true; }
			}
		}

		internal class FourFlagRule : PaperSettings
		{
			public override bool HasHeader
			{
				get { return true; }
			}

			public override bool HasFooter
			{
				get { return true; }
			}

			public override bool HasMargins
			{
				get { return true; }
			}

			public override bool HasBorder
			{
				get { return true; }
			}
		}

		internal class EighteenFlagRule : AttributeBase
		{
			public override bool HasAttribute01
			{
				get { return true; }
			}

			public override bool HasAttribute02
			{
				get { return true; }
			}

			public override bool HasAttribute03
			{
				get { return true; }
			}

			public override bool HasAttribute04
			{
				get { return true; }
			}

			public override bool HasAttribute05
			{
				get { return true; }
			}

			public override bool HasAttribute06
			{
				get { return true; }
			}

			public override bool HasAttribute07
			{
				get { return true; }
			}

			public override bool HasAttribute08
			{
				get { return true; }
			}

			public override bool HasAttribute09
			{
				get { return true; }
			}

			public override bool HasAttribute10
			{
				get { return true; }
			}

			public override bool HasAttribute11
			{
				get { return true; }
			}

			public override bool HasAttribute12
			{
				get { return true; }
			}

			public override bool HasAttribute13
			{
				get { return true; }
			}

			public override bool HasAttribute14
			{
				get { return true; }
			}

			public override bool HasAttribute15
			{
				get { return true; }
			}

			public override bool HasAttribute16
			{
				get { return true; }
			}

			public override bool HasAttribute17
			{
				get { return true; }
			}

			public override bool HasAttribute18
			{
				get { return true; }
			}

			public override bool HasAttribute19
			{
				get { return true; }
			}

			public override bool HasAttribute20
			{
				get { return true; }
			}

			public override bool HasAttribute21
			{
				get { return true; }
			}
		}

		internal sealed class EightFlagRule : AccessPolicy
		{
			public override bool CanOpen()
			{
				return true;
			}

			public override bool CanClose()
			{
				return true;
			}

			public override bool IsSuspended()
			{
				return true;
			}

			public override bool IsHidden()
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

			public override bool IsTrial()
			{
				return true;
			}
		}

		internal sealed class TwoOptionRule : InteractionBase
		{
			public override bool AllowInput
			{
				get { return true; }
			}

			public override bool AllowOutput
			{
				get { return true; }
			}
		}

		internal sealed class TwoChoiceRule : StatusBase
		{
			public override bool HasErrors()
			{
				return true;
			}

			public override bool IsLocked()
			{
				return true;
			}
		}
	}

	/// <summary>
	/// Index values 23 through 29 run in a contiguous sequence, and MaxIndex and LastIndex both
	/// equal 30. If the range changes, keep MaxIndex and LastIndex in step with each other.
	/// </summary>
	internal sealed class FormatterByteTable : DefaultFormatter
	{
		public override byte MaxIndex
		{
			get { return 30; }
		}

		public override byte FirstIndex
		{
			get { return 23; }
		}

		public override byte SecondIndex
		{
			get { return 24; }
		}

		public override byte ThirdIndex
		{
			get { return 25; }
		}

		public override byte FourthIndex
		{
			get { return 26; }
		}

		public override byte FifthIndex
		{
			get { return 27; }
		}

		public override byte SixthIndex
		{
			get { return 28; }
		}

		public override byte SeventhIndex
		{
			get { return 29; }
		}

		public override byte LastIndex
		{
			get { return 30; }
		}
	}

	internal partial class ExtendedStore : DefaultStore
	{
		private static ModeBase mode = new ExtendedMode();
		private static ControlSettings control = new ExtendedControl();
		private static DefaultStore.EighteenFlagRule attributeRule = new ExtendedAttributeRule();
		private static DefaultStore.FourFlagRule paperRule = new ExtendedPaperRule();
	}

	/// <summary>
	/// Default codec settings, used when no context is passed to the host. Version 1.0 with every
	/// format selector set to 1.
	/// </summary>
	internal class DefaultCodec : ContextHolder
	{
		public override byte MajorVersion
		{
			get { return 1; }
		}

		public override byte MinorVersion
		{
			get { return 0; }
		}

		public override byte ProtocolMode
		{
			get { return 1; }
		}

		public override byte FrameFormat
		{
			get { return 1; }
		}

		public override byte TextEncoding
		{
			get { return 1; }
		}

		public override byte KeyLayout
		{
			get { return 1; }
		}

		public override byte ChecksumType
		{
			get { return 1; }
		}
	}

	internal sealed partial class ExtendedStoreAlt : ExtendedStore
	{
		private static AlternateRule alternateRule = new AlternateRule();
		private static AlternateOption alternateOption = new AlternateOption();
	}

	/// <summary>
	/// Same as the default codec but also reports variant 1.
	/// </summary>
	internal sealed class CodecVariant : DefaultCodec
	{
		public override byte Variant
		{
			get { return 1; }
		}
	}

	internal sealed partial class KeyedStore : ExtendedStore
	{
		private static KeyedMode keyedMode = new KeyedMode();

		public override ModeBase Mode
		{
			get { return keyedMode; }
		}
	}

	internal sealed partial class PatternStore : DefaultStore
	{
		private static PatternRule patternRule = new PatternRule();
		private static PatternOption patternOption = new PatternOption();
	}

	internal sealed partial class CountedStore : DefaultStore
	{
		private static CountedMode countedMode = new CountedMode();

		public override ModeBase Mode
		{
			get { return countedMode; }
		}
	}

	private sealed partial class Session : ComponentHost
	{
		private ProductDescriptor descriptor;
		private SessionBuffer buffer;

		public Session(ChannelHost owner, ProductInfo product, BandLimits limits, ChannelBase channel)
		{
			Owner = owner;
			SetRefreshPending(true);
			Header = new DeviceHeader(product);
			// Limits and channel are applied to the header after it is built from the product and
			// before the node collections that take the header.
			Header.SetBandLimits(limits);
			Header.SetChannel(channel);
			SetDescriptor(new ProductDescriptor(product.ProductNameDisp));
			buffer = new SessionBuffer(owner.GetFeatureSet().GetItemDisplayCount());
			SetPlacement(new Placement());
			IdGenerators = new System.Collections.Generic.List<IdGenerator>();
			BasicNodes = new NodeList(Header, ResourceStrings.Get(2671), ResourceStrings.Get(2672));
			EnhancedNodes = new NodeList(Header, ResourceStrings.Get(2671), ResourceStrings.Get(2672));
			AdvancedNodes = new NodeList(Header, ResourceStrings.Get(2671), ResourceStrings.Get(2672));
			ChannelSink = new ChannelSink();
			DeviceNames = new DeviceNames();
			NameFields = new NameFields();
			ChannelSettings = new ChannelSettings();
			MeterSink = new MeterSink();
			FlagData = new FlagData();

			// The basic group covers indices 0 to 31 with a size of 10. It is seeded with one
			// empty record so the list is never empty.
			EncryptRecords = new EncryptRecords(string.Concat(ResourceStrings.Get(4395), ResourceStrings2.Get(-231502872)), 32, EncryptionKind.Basic, 10, new int[] { 0, 31 });
			EncryptRecords.Add(new JALBETIX.TR8500.BaseClass.Datas.EncryptData());

			// The enhanced group takes indices 1 to 255 and a size of 10, unlike the basic group's
			// 0 to 31.
			EnhancedEncryptRecords = new EncryptRecords(ResourceStrings2.Get(-231502879), 32, EncryptionKind.Enhanced, 10, new int[] { 1, 255 });
			EnhancedEncryptRecords.Add(new JALBETIX.TR8500.BaseClass.Datas.EncryptData());

			// The advanced group uses a size of 64, and its seed record is built with 64 to match.
			AdvancedEncryptRecords = new EncryptRecords(ResourceStrings2.Get(-231502883), 32, EncryptionKind.Advanced, 64, new int[] { 1, 255 });
			AdvancedEncryptRecords.Add(new JALBETIX.TR8500.BaseClass.Datas.EncryptData(64));

			// The buffered channel list and the entry list share the same captions and a limit of
			// 1600. Each starts with one seed element.
			BufferedChannel = new BufferedChannel(ResourceStrings.Get(1326), ResourceStrings.Get(1327), 1600);
			BufferedChannel.Add(new DeviceEntry());
			SetEntries(new EntryCollection(ResourceStrings.Get(1326), ResourceStrings.Get(1327), 1600));
			// The first entry is created through the collection itself as the primary component
			// rather than constructed directly.
			GetEntries().Add(GetEntries().CreateEntry(ComponentIndex.Primary));
			// Items are limited to 100 and seeded with one channel record.
			Items = new ItemCollection(100);
			Items.Add(new ChannelRecord());
		}

		internal sealed class ParameterizedToken : LabelBase
		{
			public ParameterizedToken(string text, int unusedIndex, int index)
			{
				Apply(text);
				Apply(index);
			}
		}

		/// <summary>
		/// Holds one slot per configured count plus a separate default slot. Capacity is fixed at
		/// 1000 whatever the slot count.
		/// </summary>
		internal sealed class SessionBuffer : ItemList
		{
			/// <summary>
			/// Count must be at least 4, because the first four slots are always mapped below. A
			/// smaller count throws IndexOutOfRangeException.
			/// </summary>
			public SessionBuffer(int count)
			{
				Capacity = 1000;
				Slots = new ChannelSlot[count];
				for (int i = 0; i < count; i++)
				{
					Slots[i] = new ChannelSlot();
				}
				// Fixed source/target pairs for the first four slots: 10→15, 11→14, 18→16 and
				// 19→17. Any slot after the fourth keeps its default mapping.
				Slots[0].SetSource(10);
				Slots[0].SetTarget(15);
				Slots[1].SetSource(11);
				Slots[1].SetTarget(14);
				Slots[2].SetSource(18);
				Slots[2].SetTarget(16);
				Slots[3].SetSource(19);
				Slots[3].SetTarget(17);
				// The default slot is kept outside the Slots array, so it is never part of the
				// mapped range.
				DefaultSlot = new ChannelSlot();
			}
		}

		internal sealed class SessionDefaults : ModuleSet
		{
			public SessionDefaults()
			{
				Transport = new TransportModule();
				Protocol = new ProtocolModule();
				Session = new SessionModule();
				// The session module starts disabled, while every other module keeps its own
				// default state.
				Session.SetEnabled(false);
				Channel = new InkMonitor();
				Monitor = new MonitorModule();
				Recorder = new MediaTray();
				Parser = new ParserModule();
				Sampler = new SamplerModule();
				Updater = new RuntimeOptions();
			}
		}

		internal sealed class SessionInitializer : ReservedBlock
		{
			public SessionInitializer()
			{
				// The reserved flag is always cleared when the initializer is created.
				SetReserved(false);
			}
		}
	}
}
