/// <summary>
/// The parts of the ServiceHost family that its main file leaves out: the node set, the
/// descriptor, the feature set's block answers and the nested rule sets.
/// </summary>
internal sealed partial class ServiceHost
{
    /// <summary>
    /// The controller takes band before channel, the reverse of this method's parameter order. Keep
    /// that order if either signature changes.
    /// </summary>
    internal override ComponentHost CreateComponents(ProductInfo product, ChannelBase channel, BandLimits band)
    {
        return new ServiceHost.SessionController(this, product, band, channel);
    }

    private sealed class NodeSet : NodeCollection
    {
    }

    private sealed partial class SessionController
    {
        public override ItemList ItemList()
        {
            return this.recordBuffer;
        }

        internal sealed class ProductNameBinding : ComponentDescriptor
        {
            public ProductNameBinding(string productName)
            {
                this.SetName(productName);
            }
        }
    }

    internal partial class DefaultConfiguration
    {
        /// <summary>
        /// The feature answers come from static fields of DefaultConfiguration, so every instance
        /// and every call hands back the same objects.
        /// </summary>
        public override AttributeBase GetDigitalFeatures()
        {
            return DefaultConfiguration.featureSwitches;
        }

        public override AnalogModeFeatures GetAnalogFeatures()
        {
            return DefaultConfiguration.auxiliaryFeatures;
        }

        public override CompChModeFeatures GetCompChFeatures()
        {
            return DefaultConfiguration.featureToggles;
        }

        public override global::FeatureSwitches GetSwitches()
        {
            return DefaultConfiguration.enabledChecks;
        }

        /// <summary>
        /// This configuration answers yes to every block check in this file. A model that lacks one
        /// of these blocks needs a configuration that overrides that check to return false.
        /// </summary>
        public override bool HasFields()
        {
            return true;
        }

        public override bool HasMeter()
        {
            return true;
        }

        public override bool HasRecords()
        {
            return true;
        }

        public override bool HasNodeIndex()
        {
            return true;
        }

        public override bool HasNodeIndexV2()
        {
            return true;
        }

        public override bool IsEnabled()
        {
            return true;
        }

        internal sealed class CoreFlags
        {
        }

        internal sealed class AuxiliaryFeatures : AnalogModeFeatures
        {
        }

        internal sealed class PrimaryBlock : FeatureSource
        {
        }

        internal sealed class ExtraSettings
        {
        }

        internal sealed class SecondaryBlock
        {
        }
    }

    internal partial class ExtendedDefaults
    {
        internal sealed class ExtendedFlags
        {
        }

        internal sealed class ExtendedRules
        {
        }

        internal sealed class ExtendedOptions
        {
        }

        internal sealed class ExtendedChecks
        {
        }
    }

    internal sealed partial class ExtraDefaults
    {
        internal sealed class ExtraFlags
        {
        }

        internal sealed class ExtraRules
        {
        }
    }

    internal partial class SecondaryDefaults
    {
        internal sealed class SecondaryFlags
        {
        }

        internal sealed class SecondaryRules
        {
        }

        internal sealed class SecondaryOptions
        {
        }

        internal sealed class SecondaryChecks
        {
        }

        internal sealed class SecondaryAccess
        {
        }
    }

    internal sealed partial class SecondaryExtraDefaults
    {
        internal sealed class SecondaryExtraFlags
        {
        }

        internal sealed class SecondaryExtraRules
        {
        }
    }
}
