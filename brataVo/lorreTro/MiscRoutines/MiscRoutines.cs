using System;

namespace MiscRoutines
{
	public static class MiscRoutines
	{
		/// <summary>Turns the stored name of an enum value (its ToString()) back into the value.</summary>
		public static void StringIntoEnum<T>(string psName, ref T value) where T : struct
		{
			value = (T)Enum.Parse(typeof(T), psName);
		}
	}
}
