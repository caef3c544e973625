using Telvonex.RadarTracker.Network;

namespace Telvonex.RadarTracker.Configuration
{
    public interface IConfigurationService
    {
        /// <summary>
        /// Load parameters from xml file of type XmlParameters.
        /// </summary>
        /// <param name="file">The path to the file.</param>
        void LoadParametersFromXML(string file);

        /// <summary>
        /// Save parameters to xml file of type XmlParameters.
        /// </summary>
        /// <param name="file">The path to the file.</param>
        void SaveParametersToXML(string file);

        /// <summary>
        /// These read and write a whole Configuration, separate from the parameter methods above.
        /// </summary>
        Configuration LoadConfigurationFromXML(string file);

        void SaveConfigurationToXML(string file, Configuration configuration);

        bool IsControlGroupConfigured(ControlGroup controlGroup);
    }
}
