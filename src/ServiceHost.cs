/*
 * Builds the set of configuration objects that a channel host hands out, and keeps them for the
 * host's lifetime. The constructor fills in a default for each of featureSet, options and context
 * when the caller passes null, then creates an empty node set and a SessionController bound to
 * this host. The order matters: the feature set is stored before the controller is built, because
 * the controller's constructor reads the item display count from it. The getters only return the
 * stored instances. The nested classes supply fixed answers: flag overrides that return constant
 * booleans, byte limit tables, default module sets and the session controller's buffers.
 */
using System;
using System.Collections.Generic;

internal sealed partial class ServiceHost : ChannelHost
{
	/// <summary>
	/// Never null once the constructor has run, because a null argument is replaced by a new
	/// DefaultConfiguration.
	/// </summary>
	private FeatureSetBase featureSet;

	/// <summary>
	/// Each host creates its own NodeSet, so two hosts never share one node collection.
	/// </summary>
	private ServiceHost.NodeSet nodes;

	/// <summary>
	/// Set in the constructor and replaced only through SetComponents, which may leave it null.
	/// </summary>
	private ServiceHost.SessionController session;

	/// <summary>
	/// Never null after construction; a null argument becomes a plain ContextHolder.
	/// </summary>
	private ContextHolder context;

	/// <summary>
	/// Never null after construction; a null argument becomes a ByteLimits table.
	/// </summary>
	private OptionsBase options;

	public ServiceHost(ProductInfo productInfo, BandLimits bandLimits, ChannelBase channel, bool startSession, FeatureSetBase featureSet = null, ContextHolder context = null, OptionsBase options = null)
	{
		if (featureSet == null)
		{
			// Each host gets a new DefaultConfiguration instance, but every static member of that
			// class is shared by all instances.
			this.featureSet = new ServiceHost.DefaultConfiguration();
		}
		else
		{
			this.featureSet = featureSet;
		}
		if (options == null)
		{
			// The default is ByteLimits, not ExtendedByteLimits, so GetLimit1 reports 20 unless
			// the caller passes another table.
			this.options = new ServiceHost.ByteLimits();
		}
		else
		{
			this.options = options;
		}
		if (context == null)
		{
			// The default is the base ContextHolder; ByteRules is used only when a caller passes
			// one in.
			this.context = new ContextHolder();
		}
		else
		{
			this.context = context;
		}
		this.nodes = new ServiceHost.NodeSet();
		// Passing this lets the controller read the feature set that was assigned just above.
		this.session = new ServiceHost.SessionController(this, productInfo, bandLimits, channel);
		// When startSession is false, the controller is still built, but Initialize is not called
		// from this constructor.
		if (startSession)
		{
			this.session.Initialize();
		}
	}

	public override FeatureSetBase GetFeatureSet()
	{
		return this.featureSet;
	}

	/// <summary>
	/// Returns the NodeSet created in the constructor, typed as its NodeCollection base.
	/// </summary>
	public override NodeCollection GetNodes()
	{
		return this.nodes;
	}

	/// <summary>
	/// Returns the controller as its ComponentHost base. It can be null after SetComponents
	/// receives a value that is not a SessionController.
	/// </summary>
	public override ComponentHost GetComponents()
	{
		return this.session;
	}

	/// <summary>
	/// Any value that is not a SessionController is stored as null here, so GetComponents then returns
	/// null.
	/// </summary>
	public override void SetComponents(ComponentHost value)
	{
		this.session = value as ServiceHost.SessionController;
	}

	public override ContextHolder GetContext()
	{
		return this.context;
	}

	public override OptionsBase GetOptions()
	{
		return this.options;
	}

	internal partial class DefaultConfiguration : FeatureSetBase
	{
		/// <summary>
		/// Static fields are initialized once for the type and are shared by every
		/// DefaultConfiguration instance, including instances of the subclasses declared below.
		/// </summary>
		private static SelectionBase selection = new SelectionBase();

		private static StatusBase status = new StatusBase();

		private static ConversionBase conversion = new ConversionBase();

		private static InteractionBase interaction = new InteractionBase();

		private static StyleBase style = new StyleBase();

		private static SettingBase setting = new SettingBase();

		private static AuxiliarySetting auxiliarySetting = new AuxiliarySetting();

		private static ExtensionSetting extensionSetting = new ExtensionSetting();

		private static ServiceHost.DefaultConfiguration.EnabledRules enabledRules = new ServiceHost.DefaultConfiguration.EnabledRules();

		private static ServiceHost.DefaultConfiguration.CoreFlags coreFlags = new ServiceHost.DefaultConfiguration.CoreFlags();

		private static ServiceHost.DefaultConfiguration.FeatureSwitches featureSwitches = new ServiceHost.DefaultConfiguration.FeatureSwitches();

		private static ServiceHost.DefaultConfiguration.AuxiliaryFeatures auxiliaryFeatures = new ServiceHost.DefaultConfiguration.AuxiliaryFeatures();

		private static ServiceHost.DefaultConfiguration.FeatureToggles featureToggles = new ServiceHost.DefaultConfiguration.FeatureToggles();

		private static ServiceHost.DefaultConfiguration.EnabledChecks enabledChecks = new ServiceHost.DefaultConfiguration.EnabledChecks();

		private static ServiceHost.DefaultConfiguration.EnabledAccess enabledAccess = new ServiceHost.DefaultConfiguration.EnabledAccess();

		private static ServiceHost.DefaultConfiguration.EnabledModes enabledModes = new ServiceHost.DefaultConfiguration.EnabledModes();

		private static ServiceHost.DefaultConfiguration.PrimaryBlock primaryBlock = new ServiceHost.DefaultConfiguration.PrimaryBlock();

		private static ServiceHost.DefaultConfiguration.LocalizedTextTable textTable = new ServiceHost.DefaultConfiguration.LocalizedTextTable();

		private static ProfileStore profileStore = new ProfileStore();

		/// <summary>
		/// The two DisabledOption fields hold separate instances of the same class, so they are
		/// distinct objects even though they behave alike.
		/// </summary>
		private static ServiceHost.DefaultConfiguration.DisabledOption disabledOption = new ServiceHost.DefaultConfiguration.DisabledOption();

		private static ServiceHost.DefaultConfiguration.DisabledOption secondDisabledOption = new ServiceHost.DefaultConfiguration.DisabledOption();

		private static OptionBase option = new OptionBase();

		private static ScanSettings scanSettings = new ScanSettings();

		private static PaperSettings paperSettings = new PaperSettings();

		private static InkSettings inkSettings = new InkSettings();

		private static ServiceHost.DefaultConfiguration.ExtraSettings extraSettings = new ServiceHost.DefaultConfiguration.ExtraSettings();

		private static ServiceHost.DefaultConfiguration.SecondaryBlock secondaryBlock = new ServiceHost.DefaultConfiguration.SecondaryBlock();

		private static ServiceHost.DefaultConfiguration.DisabledChecks disabledChecks = new ServiceHost.DefaultConfiguration.DisabledChecks();

		private static ServiceHost.DefaultConfiguration.DisabledFeature disabledFeature = new ServiceHost.DefaultConfiguration.DisabledFeature();

		/// <summary>
		/// Each of its five overrides returns true.
		/// </summary>
		public sealed class EnabledRules : DiagnosticBase
		{
			public override bool IsEnabled1()
			{
				return true;
			}

			public override bool IsEnabled2()
			{
				return true;
			}

			public override bool IsEnabled3()
			{
				return true;
			}

			public override bool IsEnabled4()
			{
				return true;
			}

			public override bool IsEnabled5()
			{
				return true;
			}
		}

		/// <summary>
		/// Reports the fixed default ids 0, 12 and 11 from its first three getters. All four filter
		/// getters return one shared DefaultFlags instance, so a change made through one of them is
		/// seen by the other three.
		/// </summary>
		internal sealed class LocalizedTextTable : DefaultsBase
		{
			/// <summary>
			/// A single instance, built with both arguments true, is created per table and returned
			/// by every filter getter.
			/// </summary>
			private DefaultFlags defaultFlags = new DefaultFlags(true, true);

			public override int GetFirstDefaultId()
			{
				return 0;
			}

			public override int GetSecondDefaultId()
			{
				return 12;
			}

			public override int GetThirdDefaultId()
			{
				return 11;
			}

			public override DefaultFlags GetPrimaryFilter()
			{
				return this.defaultFlags;
			}

			public override DefaultFlags GetSecondaryFilter()
			{
				return this.defaultFlags;
			}

			public override DefaultFlags GetDefaultFilter()
			{
				return this.defaultFlags;
			}

			public override DefaultFlags GetFallbackFilter()
			{
				return this.defaultFlags;
			}

			/// <summary>
			/// Builds a new list on each call. Its contents do not depend on the request, so two
			/// calls return equal but separate lists.
			/// </summary>
			public override List<SelectionEntry> BuildEntries(SelectionRequest request)
			{
				SelectionEntry item = new SelectionEntry(37, ResourceStrings.GetString(2119));
				SelectionEntry item2 = new SelectionEntry(38, ResourceStrings.GetString(2132));
				SelectionEntry item3 = new SelectionEntry(39, ResourceStrings.GetString(2130));
				SelectionEntry item4 = new SelectionEntry(40, ResourceStrings.GetString(2131));
				// The returned list holds 24 entries in ascending order of id: 0 to 6 and then 8
				// to 24. No entry has id 7.
				List<SelectionEntry> list = new List<SelectionEntry>();
				// The first id comes from GetFirstDefaultId rather than a literal; here that
				// method returns 0.
				list.Add(new SelectionEntry(this.GetFirstDefaultId(), ResourceStrings.GetString(2055)));
				list.Add(new SelectionEntry(1, ResourceStrings.GetString(2057)));
				list.Add(new SelectionEntry(2, ResourceStrings.GetString(4387)));
				list.Add(new SelectionEntry(3, ResourceStrings.GetString(8211)));
				list.Add(new SelectionEntry(4, ResourceStrings.GetString(4388)));
				list.Add(new SelectionEntry(5, ResourceStrings.GetString(4371)));
				list.Add(new SelectionEntry(6, ResourceStrings.GetString(1796)));
				list.Add(new SelectionEntry(8, ResourceStrings.GetString(2153)));
				list.Add(new SelectionEntry(9, ResourceStrings.GetString(2074)));
				list.Add(new SelectionEntry(10, ResourceStrings.GetString(2060)));
				list.Add(new SelectionEntry(11, ResourceStrings.GetString(2059)));
				list.Add(new SelectionEntry(12, ResourceStrings.GetString(7945)));
				list.Add(new SelectionEntry(13, ResourceStrings.GetString(2822)));
				list.Add(new SelectionEntry(14, ResourceStrings.GetString(2851)));
				list.Add(new SelectionEntry(15, ResourceStrings.GetString(2852)));
				list.Add(new SelectionEntry(16, ResourceStrings.GetString(2853)));
				list.Add(new SelectionEntry(17, ResourceStrings.GetString(2854)));
				list.Add(new SelectionEntry(18, ResourceStrings.GetString(2855)));
				list.Add(new SelectionEntry(19, ResourceStrings.GetString(2856)));
				list.Add(new SelectionEntry(20, ResourceStrings.GetString(2857)));
				// Entries 21 and 22 share their leading text, and each adds a different second
				// string from ResourceStrings2.
				list.Add(new SelectionEntry(21, ResourceStrings.GetString(2151) + ResourceStrings2.GetString(-231501417)));
				list.Add(new SelectionEntry(22, ResourceStrings.GetString(2151) + ResourceStrings2.GetString(-231502864)));
				list.Add(new SelectionEntry(23, ResourceStrings.GetString(2152)));
				list.Add(new SelectionEntry(24, ResourceStrings.GetString(2154)));
				return list;
			}
		}

		/// <summary>
		/// Each of its three overrides returns true.
		/// </summary>
		internal sealed class AllowAllPolicy : InteractionBase
		{
			public override bool IsEnabled1()
			{
				return true;
			}

			public override bool IsEnabled2()
			{
				return true;
			}

			public override bool IsEnabled3()
			{
				return true;
			}
		}

		/// <summary>
		/// Each of its eight overrides returns true.
		/// </summary>
		internal sealed class PermissiveRules : SettingBase
		{
			public override bool IsEnabled1()
			{
				return true;
			}

			public override bool IsEnabled2()
			{
				return true;
			}

			public override bool IsEnabled3()
			{
				return true;
			}

			public override bool IsEnabled4()
			{
				return true;
			}

			public override bool IsEnabled5()
			{
				return true;
			}

			public override bool IsEnabled6()
			{
				return true;
			}

			public override bool IsEnabled7()
			{
				return true;
			}

			public override bool IsEnabled8()
			{
				return true;
			}
		}

		/// <summary>
		/// Unlike most of the nested flag classes, this one is not sealed, so a subclass can
		/// override its answers. Every check returns true except IsDisabled13, IsDisabled14 and
		/// IsDisabled16, which return false.
		/// </summary>
		internal class FeatureToggles : CompChModeFeatures
		{
			public override bool IsEnabled1()
			{
				return true;
			}

			public override bool IsCustomModeEnabled()
			{
				return true;
			}

			public override bool IsEnabled3()
			{
				return true;
			}

			public override bool IsEnabled4()
			{
				return true;
			}

			public override bool IsEnabled5()
			{
				return true;
			}

			public override bool IsEnabled6()
			{
				return true;
			}

			public override bool IsEnabled7()
			{
				return true;
			}

			public override bool IsEnabled8()
			{
				return true;
			}

			public override bool IsRxFrequencyEnabled()
			{
				return true;
			}

			public override bool IsTxFrequencyEnabled()
			{
				return true;
			}

			public override bool IsFrequencyOffsetEnabled()
			{
				return true;
			}

			public override bool IsColorCodeEnabled()
			{
				return true;
			}

			/// <summary>
			/// This override returns false, as do IsDisabled14 and IsDisabled16 below. They are the
			/// only three in this class that do not return true.
			/// </summary>
			public override bool IsDisabled13()
			{
				return false;
			}

			public override bool IsDisabled14()
			{
				return false;
			}

			public override bool IsEnabled15()
			{
				return true;
			}

			public override bool IsDisabled16()
			{
				return false;
			}

			public override bool IsEnabled17()
			{
				return true;
			}

			public override bool IsEnabled18()
			{
				return true;
			}

			public override bool IsAnalogLevelEnabled()
			{
				return true;
			}

			public override bool IsEnabled20()
			{
				return true;
			}

			public override bool IsEnabled21()
			{
				return true;
			}

			public override bool IsEnabled22()
			{
				return true;
			}

			/// <summary>
			/// Returns a new DefaultValue on each call, so callers never share one converter
			/// instance.
			/// </summary>
			public override Converter CreateDefaultPolicy()
			{
				return new DefaultValue();
			}
		}

		/// <summary>
		/// Each of its three overrides returns true, including HasErrors, IsLocked and IsBusy.
		/// </summary>
		internal sealed class EnabledOptions : StatusBase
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
		/// Its only override returns false. Two instances of it are held in static fields above.
		/// </summary>
		internal sealed class DisabledOption : OptionBase
		{
			public override bool IsDisabled1()
			{
				return false;
			}
		}

		internal sealed class DisabledFeature : ToggleBase
		{
			public override bool IsDisabled1()
			{
				return false;
			}
		}

		/// <summary>
		/// Combines one false answer, from IsDisabled1, with one true answer, from IsEnabled1.
		/// </summary>
		internal sealed class MixedFlags : SelectionBase
		{
			public override bool IsDisabled1()
			{
				return false;
			}

			public override bool IsEnabled1()
			{
				return true;
			}
		}

		/// <summary>
		/// The base is the top-level FeatureSwitches type, named through global::. Without that
		/// prefix the name would resolve to the nested FeatureSwitches class declared below. Both
		/// of its overrides return true.
		/// </summary>
		internal sealed class EnabledChecks : global::FeatureSwitches
		{
			public override bool IsEnabled1()
			{
				return true;
			}

			public override bool IsEnabled2()
			{
				return true;
			}
		}

		/// <summary>
		/// Its only override returns false.
		/// </summary>
		internal sealed class DisabledChecks : FlagBase
		{
			public override bool IsDisabled1()
			{
				return false;
			}
		}

		/// <summary>
		/// Its only override returns true.
		/// </summary>
		internal sealed class EnabledAccess : ExpandableBase
		{
			public override bool IsEnabled1()
			{
				return true;
			}
		}

		/// <summary>
		/// This nested class is what unqualified FeatureSwitches means inside DefaultConfiguration.
		/// It is not sealed, and each of its fourteen overrides returns true.
		/// </summary>
		internal class FeatureSwitches : AttributeBase
		{
			public override bool IsEnabled1()
			{
				return true;
			}

			public override bool IsCustomModeEnabled()
			{
				return true;
			}

			public override bool IsEnabled3()
			{
				return true;
			}

			public override bool IsEnabled4()
			{
				return true;
			}

			public override bool IsEnabled5()
			{
				return true;
			}

			public override bool IsEnabled6()
			{
				return true;
			}

			public override bool IsEnabled7()
			{
				return true;
			}

			public override bool IsRxFrequencyEnabled()
			{
				return true;
			}

			public override bool IsTxFrequencyEnabled()
			{
				return true;
			}

			public override bool IsFrequencyOffsetEnabled()
			{
				return true;
			}

			public override bool IsEnabled11()
			{
				return true;
			}

			public override bool IsEnabled12()
			{
				return true;
			}

			public override bool IsPrimaryLinkEnabled()
			{
				return true;
			}

			public override bool IsEnabled14()
			{
				return true;
			}
		}

		/// <summary>
		/// Overrides IsEnabled1 through IsEnabled40, and each of them returns true.
		/// </summary>
		internal sealed class EnabledCapabilities : StyleBase
		{
			public override bool IsEnabled1()
			{
				return true;
			}

			public override bool IsEnabled2()
			{
				return true;
			}

			public override bool IsEnabled3()
			{
				return true;
			}

			public override bool IsEnabled4()
			{
				return true;
			}

			public override bool IsEnabled5()
			{
				return true;
			}

			public override bool IsEnabled6()
			{
				return true;
			}

			public override bool IsEnabled7()
			{
				return true;
			}

			public override bool IsEnabled8()
			{
				return true;
			}

			public override bool IsEnabled9()
			{
				return true;
			}

			public override bool IsEnabled10()
			{
				return true;
			}

			public override bool IsEnabled11()
			{
				return true;
			}

			public override bool IsEnabled12()
			{
				return true;
			}

			public override bool IsEnabled13()
			{
				return true;
			}

			public override bool IsEnabled14()
			{
				return true;
			}

			public override bool IsEnabled15()
			{
				return true;
			}

			public override bool IsEnabled16()
			{
				return true;
			}

			public override bool IsEnabled17()
			{
				return true;
			}

			public override bool IsEnabled18()
			{
				return true;
			}

			public override bool IsEnabled19()
			{
				return true;
			}

			public override bool IsEnabled20()
			{
				return true;
			}

			public override bool IsEnabled21()
			{
				return true;
			}

			public override bool IsEnabled22()
			{
				return true;
			}

			public override bool IsEnabled23()
			{
				return true;
			}

			public override bool IsEnabled24()
			{
				return true;
			}

			public override bool IsEnabled25()
			{
				return true;
			}

			public override bool IsEnabled26()
			{
				return true;
			}

			public override bool IsEnabled27()
			{
				return true;
			}

			public override bool IsEnabled28()
			{
				return true;
			}

			public override bool IsEnabled29()
			{
				return true;
			}

			public override bool IsEnabled30()
			{
				return true;
			}

			public override bool IsEnabled31()
			{
				return true;
			}

			public override bool IsEnabled32()
			{
				return true;
			}

			public override bool IsEnabled33()
			{
				return true;
			}

			public override bool IsEnabled34()
			{
				return true;
			}

			public override bool IsEnabled35()
			{
				return true;
			}

			public override bool IsEnabled36()
			{
				return true;
			}

			public override bool IsEnabled37()
			{
				return true;
			}

			public override bool IsEnabled38()
			{
				return true;
			}

			public override bool IsEnabled39()
			{
				return true;
			}

			public override bool IsEnabled40()
			{
				return true;
			}
		}

		/// <summary>
		/// Each of its three overrides returns true.
		/// </summary>
		internal sealed class EnabledPermissions : ConversionBase
		{
			public override bool IsEnabled1()
			{
				return true;
			}

			public override bool IsEnabled2()
			{
				return true;
			}

			public override bool IsEnabled3()
			{
				return true;
			}
		}

		/// <summary>
		/// Each of its fourteen overrides returns true, whatever the method name states. For
		/// example, IsExpired, IsDeleted and CanOpen all answer true.
		/// </summary>
		internal sealed class EnabledModes : AccessPolicy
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

	/// <summary>
	/// Used as the host's options when none are supplied. GetLimit2 through GetLimit13 return their
	/// own number plus 3, so GetLimit7 returns 10. GetLimit1 and GetLimit20 both return 20.
	/// GetLimit14 to GetLimit19 are not overridden here, so they keep whatever the base class
	/// returns.
	/// </summary>
	internal sealed class ByteLimits : OptionsBase
	{
		public override byte GetLimit1()
		{
			return 20;
		}

		public override byte GetLimit2()
		{
			return 5;
		}

		public override byte GetLimit3()
		{
			return 6;
		}

		public override byte GetLimit4()
		{
			return 7;
		}

		public override byte GetLimit5()
		{
			return 8;
		}

		public override byte GetLimit6()
		{
			return 9;
		}

		public override byte GetLimit7()
		{
			return 10;
		}

		public override byte GetLimit8()
		{
			return 11;
		}

		public override byte GetLimit9()
		{
			return 12;
		}

		public override byte GetLimit10()
		{
			return 13;
		}

		public override byte GetLimit11()
		{
			return 14;
		}

		public override byte GetLimit12()
		{
			return 15;
		}

		public override byte GetLimit13()
		{
			return 16;
		}

		public override byte GetLimit20()
		{
			return 20;
		}
	}

	internal partial class ExtendedDefaults : ServiceHost.DefaultConfiguration
	{
		/// <summary>
		/// Adds four static instances on top of those declared in DefaultConfiguration. Because
		/// they are static, each is created once for the type and not once per instance.
		/// </summary>
		private static ServiceHost.ExtendedDefaults.ExtendedFlags extendedFlags = new ServiceHost.ExtendedDefaults.ExtendedFlags();

		private static ServiceHost.ExtendedDefaults.ExtendedRules extendedRules = new ServiceHost.ExtendedDefaults.ExtendedRules();

		private static ServiceHost.ExtendedDefaults.ExtendedOptions extendedOptions = new ServiceHost.ExtendedDefaults.ExtendedOptions();

		private static ServiceHost.ExtendedDefaults.ExtendedChecks extendedChecks = new ServiceHost.ExtendedDefaults.ExtendedChecks();
	}

	/// <summary>
	/// Follows the same rule as ByteLimits for GetLimit2 through GetLimit13, returning the number
	/// plus 3, and extends it through GetLimit19, which returns 22. GetLimit1 is raised to 22 and
	/// GetLimit20 to 30.
	/// </summary>
	internal sealed class ExtendedByteLimits : OptionsBase
	{
		public override byte GetLimit1()
		{
			return 22;
		}

		public override byte GetLimit2()
		{
			return 5;
		}

		public override byte GetLimit3()
		{
			return 6;
		}

		public override byte GetLimit4()
		{
			return 7;
		}

		public override byte GetLimit5()
		{
			return 8;
		}

		public override byte GetLimit6()
		{
			return 9;
		}

		public override byte GetLimit7()
		{
			return 10;
		}

		public override byte GetLimit8()
		{
			return 11;
		}

		public override byte GetLimit9()
		{
			return 12;
		}

		public override byte GetLimit10()
		{
			return 13;
		}

		public override byte GetLimit11()
		{
			return 14;
		}

		public override byte GetLimit12()
		{
			return 15;
		}

		public override byte GetLimit13()
		{
			return 16;
		}

		public override byte GetLimit14()
		{
			return 17;
		}

		public override byte GetLimit15()
		{
			return 18;
		}

		public override byte GetLimit16()
		{
			return 19;
		}

		public override byte GetLimit17()
		{
			return 20;
		}

		public override byte GetLimit18()
		{
			return 21;
		}

		public override byte GetLimit19()
		{
			return 22;
		}

		public override byte GetLimit20()
		{
			return 30;
		}
	}

	internal sealed partial class ExtraDefaults : ServiceHost.ExtendedDefaults
	{
		/// <summary>
		/// Sits at the end of the chain DefaultConfiguration, ExtendedDefaults, ExtraDefaults.
		/// Because the class is sealed, the chain stops here.
		/// </summary>
		private static ServiceHost.ExtraDefaults.ExtraFlags extraFlags = new ServiceHost.ExtraDefaults.ExtraFlags();

		private static ServiceHost.ExtraDefaults.ExtraRules extraRules = new ServiceHost.ExtraDefaults.ExtraRules();
	}

	/// <summary>
	/// Every rule returns 1 except GetRule2, which returns 0.
	/// </summary>
	internal sealed class ByteRules : ContextHolder
	{
		public override byte GetRule1()
		{
			return 1;
		}

		public override byte GetRule2()
		{
			return 0;
		}

		public override byte GetRule3()
		{
			return 1;
		}

		public override byte GetRule4()
		{
			return 1;
		}

		public override byte GetRule5()
		{
			return 1;
		}

		public override byte GetRule6()
		{
			return 1;
		}

		public override byte GetRule7()
		{
			return 1;
		}
	}

	internal sealed partial class SecondaryExtraDefaults : ServiceHost.SecondaryDefaults
	{
		/// <summary>
		/// Derives from SecondaryDefaults, which is declared after it in this file. C# allows this
		/// because declaration order does not matter for types.
		/// </summary>
		private static ServiceHost.SecondaryExtraDefaults.SecondaryExtraFlags secondaryExtraFlags = new ServiceHost.SecondaryExtraDefaults.SecondaryExtraFlags();

		private static ServiceHost.SecondaryExtraDefaults.SecondaryExtraRules secondaryExtraRules = new ServiceHost.SecondaryExtraDefaults.SecondaryExtraRules();
	}

	internal partial class SecondaryDefaults : ServiceHost.DefaultConfiguration
	{
		/// <summary>
		/// The five static instances belong to SecondaryDefaults and are shared by its subclass
		/// SecondaryExtraDefaults.
		/// </summary>
		private static ServiceHost.SecondaryDefaults.SecondaryFlags secondaryFlags = new ServiceHost.SecondaryDefaults.SecondaryFlags();

		private static ServiceHost.SecondaryDefaults.SecondaryRules secondaryRules = new ServiceHost.SecondaryDefaults.SecondaryRules();

		private static ServiceHost.SecondaryDefaults.SecondaryOptions secondaryOptions = new ServiceHost.SecondaryDefaults.SecondaryOptions();

		private static ServiceHost.SecondaryDefaults.SecondaryChecks secondaryChecks = new ServiceHost.SecondaryDefaults.SecondaryChecks();

		private static ServiceHost.SecondaryDefaults.SecondaryAccess secondaryAccess = new ServiceHost.SecondaryDefaults.SecondaryAccess();
	}

	private sealed partial class SessionController : ComponentHost
	{
		private ServiceHost.SessionController.ProductNameBinding productName;

		/// <summary>
		/// Created in the constructor with a slot count taken from the host's feature set.
		/// </summary>
		private ServiceHost.SessionController.RecordBuffer recordBuffer;

		/// <summary>
		/// The header is created before the next two lines and before the node lists, because each
		/// of those reads it back through GetHeader. The owner is set first, so that the host is
		/// recorded before the rest of the state is built.
		/// </summary>
		public SessionController(ChannelHost host, ProductInfo productInfo, BandLimits bandLimits, ChannelBase channel)
		{
			SetOwner(host);
			SetRefreshPending(true);
			SetHeader(new DeviceHeader(productInfo));
			GetHeader().SetBandLimits(bandLimits);
			GetHeader().SetChannel(channel);
			SetDescriptor(new ServiceHost.SessionController.ProductNameBinding(productInfo.ProductNameDisp));
			// This reads the feature set that ServiceHost assigned before constructing this
			// controller. The display count returned here becomes the length of the slot array.
			this.recordBuffer = new ServiceHost.SessionController.RecordBuffer(host.GetFeatureSet().GetItemDisplayCount());
			SetPlacement(new Placement());
			// Starts as an empty list. Nothing is added to it in this constructor.
			IdGenerators = new List<IdGenerator>();
			// Three NodeList instances are built from the same two resource strings. Each
			// gets its own instance, so a change to one does not reach the others.
			BasicNodes = new NodeList(GetHeader(), ResourceStrings.GetString(2671), ResourceStrings.GetString(2672));
			EnhancedNodes = new NodeList(GetHeader(), ResourceStrings.GetString(2671), ResourceStrings.GetString(2672));
			AdvancedNodes = new NodeList(GetHeader(), ResourceStrings.GetString(2671), ResourceStrings.GetString(2672));
			SetSink(new ChannelSink());
			SetDeviceNames(new DeviceNames());
			NameFields = new NameFields();
			MeterSink = new MeterSink();
			// The entry collection and the buffered channel get the same pair of resource strings
			// but different numeric arguments, 500 and 1600.
			SetEntries(new EntryCollection(ResourceStrings.GetString(1326), ResourceStrings.GetString(1327), 500));
			SetBuffer(new BufferedChannel(ResourceStrings.GetString(1326), ResourceStrings.GetString(1327), 1600));
			// The item collection is created with the argument 100, which is independent of the
			// display count used for the record buffer.
			Items = new ItemCollection(100);
		}

		/// <summary>
		/// The constructor calls Apply twice, first with the text and then with the index, in that
		/// order.
		/// </summary>
		internal sealed class ValidatedArgument : LabelBase
		{
			public ValidatedArgument(string text, int first, int index)
			{
				Apply(text);
				Apply(index);
			}
		}

		internal sealed class RecordBuffer : ItemList
		{
			/// <summary>
			/// The array is filled completely before any slot is configured, so no element is null
			/// when SetSource and SetTarget run. If count is below 4, the lines that follow throw
			/// IndexOutOfRangeException.
			/// </summary>
			public RecordBuffer(int count)
			{
				// The count is set to 1000 whatever length the slot array has. For example, a
				// display count of 8 still gives SetCount(1000) with eight slots.
				SetCount(1000);
				SetSlots(new ChannelSlot[count]);
				for (int i = 0; i < count; i++)
				{
					GetSlots()[i] = new ChannelSlot();
				}
				// Slots 0 to 3 each receive one fixed pair of values through SetSource and SetTarget. For
				// example, slot 0 gets 10 and 15, and slot 3 gets 19 and 17. Any slot from 4
				// upward keeps its default state.
				GetSlots()[0].SetSource(10);
				GetSlots()[0].SetTarget(15);
				GetSlots()[1].SetSource(11);
				GetSlots()[1].SetTarget(14);
				GetSlots()[2].SetSource(18);
				GetSlots()[2].SetTarget(16);
				GetSlots()[3].SetSource(19);
				GetSlots()[3].SetTarget(17);
				// DefaultSlot is a new ChannelSlot of its own, not one of the array elements, so
				// configuring it does not change slot 0.
				DefaultSlot = new ChannelSlot();
			}
		}

		/// <summary>
		/// Creates one instance of each module when it is constructed. Only the Session module has
		/// its state changed afterwards.
		/// </summary>
		internal sealed class DefaultComponents : ModuleSet
		{
			public DefaultComponents()
			{
				// The Session module is created first and then switched off with SetEnabled(false), so it
				// is never used in its default state.
				Transport = new TransportModule();
				Protocol = new ProtocolModule();
				Session = new SessionModule();
				Session.SetEnabled(false);
				Channel = new InkMonitor();
				Monitor = new MonitorModule();
				Recorder = new MediaTray();
				Parser = new ParserModule();
				Sampler = new SamplerModule();
				Updater = new RuntimeOptions();
			}
		}

		/// <summary>
		/// Clears the reserved flag as soon as the object is constructed.
		/// </summary>
		internal sealed class ViewOptions : ReservedBlock
		{
			public ViewOptions()
			{
				SetReserved(false);
			}
		}
	}
}
