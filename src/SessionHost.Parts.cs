/// <summary>
/// The parts of the SessionHost family that its main file leaves out: the node registry, the
/// default id table, the descriptor, the feature set's block answers and the nested rule sets.
/// </summary>
internal sealed partial class SessionHost
{
    /// <summary>
    /// Session takes band before channel, the reverse of this method's parameter order. Keep that
    /// order if either signature changes.
    /// </summary>
    internal override ComponentHost CreateComponents(ProductInfo product, ChannelBase channel, BandLimits band)
    {
        return new SessionHost.Session(this, product, band, channel);
    }

    private sealed class SessionRegistry : NodeCollection
    {
    }

    /// <summary>
    /// The default id table of this family: the last seven list blocks and the two ends of the
    /// table under names of their own.
    /// </summary>
    internal class DefaultFormatter : OptionsBase
    {
        /// <summary>
        /// Each property reads OptionsBase's own answer through base. That call goes straight to
        /// the OptionsBase implementation, so it never comes back to the overrides below.
        /// </summary>
        public virtual byte MaxIndex
        {
            get { return base.GetLimit1(); }
        }

        public virtual byte FirstIndex
        {
            get { return base.Block236Id(); }
        }

        public virtual byte SecondIndex
        {
            get { return base.Block44BId(); }
        }

        public virtual byte ThirdIndex
        {
            get { return base.RecordsId(); }
        }

        public virtual byte FourthIndex
        {
            get { return base.NodesId(); }
        }

        public virtual byte FifthIndex
        {
            get { return base.NodesV2Id(); }
        }

        public virtual byte SixthIndex
        {
            get { return base.ChannelRecordsId(); }
        }

        public virtual byte SeventhIndex
        {
            get { return base.ConfigId(); }
        }

        public virtual byte LastIndex
        {
            get { return base.GetLimit20(); }
        }

        /// <summary>
        /// Each override answers with its property, so a subclass changes an id by overriding only
        /// the property, and both names then agree. An override of a property must not call the
        /// matching method on this, because that method calls the property again and the pair
        /// recurses until the stack overflows.
        /// </summary>
        public override byte GetLimit1()
        {
            return this.MaxIndex;
        }

        public override byte Block236Id()
        {
            return this.FirstIndex;
        }

        public override byte Block44BId()
        {
            return this.SecondIndex;
        }

        public override byte RecordsId()
        {
            return this.ThirdIndex;
        }

        public override byte NodesId()
        {
            return this.FourthIndex;
        }

        public override byte NodesV2Id()
        {
            return this.FifthIndex;
        }

        public override byte ChannelRecordsId()
        {
            return this.SixthIndex;
        }

        public override byte ConfigId()
        {
            return this.SeventhIndex;
        }

        public override byte GetLimit20()
        {
            return this.LastIndex;
        }
    }

    private sealed partial class Session
    {
        public override ItemList ItemList()
        {
            return this.buffer;
        }

        internal sealed class ProductDescriptor : ComponentDescriptor
        {
            public ProductDescriptor(string productName)
            {
                this.SetName(productName);
            }
        }
    }

    internal partial class DefaultStore
    {
        /// <summary>
        /// The rules come from static fields of DefaultStore, so every instance and every call
        /// hands back the same objects.
        /// </summary>
        public override AttributeBase GetDigitalFeatures()
        {
            return DefaultStore.eighteenFlagRule;
        }

        public override FeatureSwitches GetSwitches()
        {
            return DefaultStore.threeFlagRule;
        }

        /// <summary>
        /// This store answers yes to every block check in this file. A model that lacks one of
        /// these blocks needs a store that overrides that check to return false.
        /// </summary>
        public override bool HasFields()
        {
            return true;
        }

        public override bool HasSettings()
        {
            return true;
        }

        public override bool HasMeter()
        {
            return true;
        }

        public override bool HasExtendedData()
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

        internal sealed class BasicRule
        {
        }

        internal sealed class ChannelRule
        {
        }

        internal sealed class DisplayRule
        {
        }

        internal sealed class ValueRule
        {
        }

        internal sealed class TimerRule
        {
        }

        internal sealed class KeyRule
        {
        }

        internal sealed class ExtraSettings
        {
        }
    }

    internal partial class ExtendedStore
    {
        internal sealed class ExtendedMode : ModeBase
        {
        }

        internal sealed class ExtendedControl : ControlSettings
        {
        }

        internal sealed class ExtendedAttributeRule : DefaultStore.EighteenFlagRule
        {
        }

        internal sealed class ExtendedPaperRule : DefaultStore.FourFlagRule
        {
        }
    }

    internal sealed partial class ExtendedStoreAlt
    {
        internal sealed class AlternateRule
        {
        }

        internal sealed class AlternateOption
        {
        }
    }

    internal sealed partial class KeyedStore
    {
        internal sealed class KeyedMode : ModeBase
        {
        }
    }

    internal sealed partial class PatternStore
    {
        internal sealed class PatternRule
        {
        }

        internal sealed class PatternOption
        {
        }
    }

    internal sealed partial class CountedStore
    {
        internal sealed class CountedMode : ModeBase
        {
        }
    }
}
