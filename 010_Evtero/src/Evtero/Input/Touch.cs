/*
 * Immutable record of one pointer event: device type, primary flag, id, location and time.
 * Gestures subtract Time values and match a begin touch to later touches by Id.
 */
using System;

namespace Evtero.Input
{
	public class Touch
	{
		public Touch(TouchDeviceType deviceType, bool isPrimary, int id, Point location, long time)
		{
			DeviceType = deviceType;
			IsPrimary = isPrimary;
			Id = id;
			Location = location;
			Time = time;
		}

		public TouchDeviceType DeviceType { get; private set; }

		public bool IsPrimary { get; private set; }

		public int Id { get; private set; }

		public Point Location { get; private set; }

		public long Time { get; private set; }

		public override string ToString()
		{
			return String.Format("Touch (Id: {0}, Location: {1}, Time: {2})", Id, Location, Time);
		}
	}
}
