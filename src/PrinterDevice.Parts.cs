/// <summary>
/// The parts of the PrinterDevice family that its main file leaves out: the node store, the id
/// table, the descriptor, the feature set's block answers and the nested rule sets.
/// </summary>
internal sealed partial class PrinterDevice
{
    internal override ComponentHost CreateComponents(ProductInfo product, ChannelBase channel, BandLimits band)
    {
        return new PrinterDevice.ComponentTree(this, product, band, channel);
    }

    private sealed class NodeStore : NodeCollection
    {
    }

    /// <summary>
    /// The plain models have no node lists or channel records, so their table ends before those
    /// blocks.
    /// </summary>
    internal sealed class ConfigOptions : OptionsBase
    {
        public override byte GetLimit20()
        {
            return 22;
        }
    }

    private sealed partial class ComponentTree
    {
        public override ItemList ItemList()
        {
            return this.slotArray;
        }

        internal sealed class ProductNameItem : ComponentDescriptor
        {
            public ProductNameItem(string productName)
            {
                this.SetName(productName);
            }
        }
    }

    private sealed partial class FeatureRegistry
    {
        public override AttributeBase GetDigitalFeatures()
        {
            return FeatureRegistry.attributeSet;
        }

        public override AnalogModeFeatures GetAnalogFeatures()
        {
            return FeatureRegistry.faxFeatures;
        }

        public override CompChModeFeatures GetCompChFeatures()
        {
            return FeatureRegistry.extendedFeatures;
        }

        public override FeatureSwitches GetSwitches()
        {
            return FeatureRegistry.scanPrintFlags;
        }

        internal sealed class DefaultFeatureSource : FeatureSource
        {
        }

        internal sealed class ScanFeatureSet
        {
        }

        internal sealed class CopyFeatureSet
        {
        }

        internal sealed class FaxFeatureSet : AnalogModeFeatures
        {
        }
    }
}
