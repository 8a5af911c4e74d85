namespace Evtero.XmlData
{
}
