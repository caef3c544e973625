namespace Telvonex.RadarTracker.Configuration
{
    public class ControlGroup
    {
    }
}
