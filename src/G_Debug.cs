/*
 * Filters, colors and labels Unity console messages by category bit flags. The Log methods carry
 * [Conditional("USE_DEBUG")], so their calls disappear from builds without that symbol.
 * Category-aware calls funnel into Log_Normal or Log_Format. These first test the category against
 * the shared mask F_Category, which starts with every bit set, so nothing is filtered until bits
 * are removed. They then build the text using a color and name prefix looked up from static tables
 * indexed by the category's lowest set bit. Colors and prefixes only appear after SetColor or
 * SetPrefix fill those tables.
 */
using System;
using System.Diagnostics;

using UnityEngine;
using UnityEngine.Assertions;

using Debug = UnityEngine.Debug;

/// <summary>
/// 개인작 Debug 지원 Class
/// G_Debug.Log(G_Debug.F_DebugType."개별영역", "message", this);
/// </summary>
public static class G_Debug
{
	#region Constant - 상수

	/// <summary>
	/// Bit values for categories. Any other enum may also be passed as a category, since only its
	/// numeric bits are used.
	/// </summary>
	[Flags]
	public enum F_DebugType : ulong
	{
		/// <summary>
		/// A None category is value 0. It passes the filter for any mask because (mask &amp; 0) ==
		/// 0, and it has no first bit, so it always prints plain, without color or name.
		/// </summary>
		None	= 0UL << 0,
		Default	= 1UL << 0,
		/// <summary>
		/// As a category, All passes only when every bit of F_Category is on. Its lowest bit is 0,
		/// so it shares Default's color and prefix settings.
		/// </summary>
		All		= UInt64.MaxValue,
	}

	#endregion

	#region Field - 변수

	/// <summary>
	/// Debug용 Comparison 변수 ( 저장 x, 다른 값변경 가능성 !!! )
	/// </summary>
	public static ulong F_Category = UInt64.MaxValue;
	/// <summary>
	/// One entry per bit position (64), indexed by a category's lowest set bit. It starts all
	/// false, so no "[Name]" prefix is shown until SetPrefix turns one on.
	/// </summary>
	private static bool[] _CategoryPrefix = new bool[sizeof(ulong) * 8];
	/// <summary>
	/// Rows come from GetTypePoint (0 Log and others, 1 Warning, 2 Assert, 3 Error) and columns are
	/// bit positions. Null entries mean no color tag, because Get_Message checks IsNullOrEmpty.
	/// </summary>
	private static string[,] _CategoryColor = new string[4, sizeof(ulong) * 8];

	/// <summary>
	/// 출력 변수
	/// </summary>
	public static string Marker = "▷ ";
	/// <summary>
	/// Leads LogException output in place of Marker.
	/// </summary>
	public static string Marker_Exception = "▶ ";

	#endregion

	#region Accessor - 접근자/설정자

	/// <summary>
	/// Returns the live array itself, so writing through the indexer changes the same table
	/// SetPrefix uses.
	/// </summary>
	public static bool[] CategoryPrefix
	{
		get{ return _CategoryPrefix; }
	}
	/// <summary>
	/// Same live table that GetColor and SetColor read and write.
	/// </summary>
	public static string[,] CategoryColor
	{
		get{ return _CategoryColor; }
	}
	/// <summary>
	/// Only forwards Unity's flag; whether the Log calls below exist at all depends on USE_DEBUG
	/// instead.
	/// </summary>
	public static bool isDebugBuild
	{
		get{ return Debug.isDebugBuild; }
	}

	#endregion

	#region Private - 내부 사용 메소드

	// Flag 첫번째 위치 => HasFlag
	private static bool HasFlag(this UInt64 variable)
	{
		// Ex) 0000011 '1' => 00000(1)1
		return (variable & (1UL << 0)) == (1UL << 0);
	}
	// Flag 검색 => HasFlag
	private static bool HasFlag(this UInt64 flags, Enum category, out UInt64 number)
	{
		// A null category gives 0, which passes the test below. A multi-bit category passes only
		// when all its bits are on, e.g. flags 0b0101 and category 0b0110 give 0b0100 != 0b0110,
		// so the message is dropped.
		number = category == null ? 0UL : Convert.ToUInt64(category);
		// Ex) 0010100 '20' => 00(1)0(1)00
		return (flags & number) == number;
	}

	/// <summary>
	/// Turns a category's bits back on in the shared mask so its messages pass the filter again.
	/// </summary>
	public static void AddFlag(Enum variable)
	{
		F_Category |= Convert.ToUInt64(variable);
	}
	/// <summary>
	/// Clears a category's bits. For example, RemoveFlag(Default) on the all-ones start value
	/// silences every overload without an explicit category, since those use Default.
	/// </summary>
	public static void RemoveFlag(Enum variable)
	{
		F_Category &= ~Convert.ToUInt64(variable);
	}
	public static void AddFlag(UInt64 variable)
	{
		F_Category |= variable;
	}
	public static void RemoveFlag(UInt64 variable)
	{
		F_Category &= ~variable;
	}

	/// <summary>
	/// Returns the index of the lowest set bit, or null for 0, e.g. 20 (0b10100) gives 2. This
	/// index is the column used by the color and prefix tables.
	/// </summary>
	private static byte? GetFirstBit(this ulong number)
	{
		// none value
		if(number != 0) {

			byte i;
			ulong bitWanted;

			// Scans from bit 0 upward, so the first match is the lowest bit, within at most 64
			// steps.
			for(i = 0; i < sizeof(ulong) * 8; ++i) {

				// Ex) 1 << 0 => 00000001
				bitWanted = (1UL << i);

				if((number & bitWanted) == bitWanted) {
					return i;
				}
			}

		}
		return null;
	}

	public static String GetColor(LogType type, Enum variable)
	{
		return GetColor(type, Convert.ToUInt64(variable));
	}
	/// <summary>
	/// Only the lowest set bit selects the color, so a category 0b0110 logged as a Warning reads
	/// CategoryColor[1, 1], the same cell as the single-bit category 0b0010.
	/// </summary>
	public static String GetColor(LogType type, ulong variable)
	{
		Nullable<byte> firstBit = GetFirstBit(variable);

		// none value
		if(firstBit == null) {
			// An empty color makes Get_Message skip the rich-text tag.
			return String.Empty;
		}
		return CategoryColor[GetTypePoint(type), firstBit.Value];
	}
	public static void SetColor(LogType type, Enum variable, String colorHex)
	{
		SetColor(type, Convert.ToUInt64(variable), colorHex);
	}
	/// <summary>
	/// The string is placed verbatim inside "&lt;color=...&gt;", so it must be something Unity rich
	/// text accepts, such as "#FF0000". A zero category has no bit and is ignored.
	/// </summary>
	public static void SetColor(LogType type, ulong variable, String colorHex)
	{
		Nullable<byte> firstBit = GetFirstBit(variable);

		if(firstBit != null) {
			CategoryColor[GetTypePoint(type), firstBit.Value] = colorHex;
		}
	}

	/// <summary>
	/// Log, Exception and any other type share row 0. Only Warning, Assert and Error get their own
	/// rows.
	/// </summary>
	private static byte GetTypePoint(LogType type)
	{
		switch(type) {
			case LogType.Warning	: return 1;
			case LogType.Assert		: return 2;
			case LogType.Error		: return 3;
		}
		return 0;
	}

	public static bool GetPrefix(Enum variable)
	{
		return GetPrefix(Convert.ToUInt64(variable));
	}
	/// <summary>
	/// Reads the flag at the lowest set bit. A zero category has no bit and always reports false.
	/// </summary>
	public static bool GetPrefix(ulong variable)
	{
		Nullable<byte> firstBit = GetFirstBit(variable);

		// none value
		if(firstBit == null) {
			return false;
		}
		return CategoryPrefix[firstBit.Value];
	}
	public static void SetPrefix(Enum variable, bool isPrefix)
	{
		SetPrefix(Convert.ToUInt64(variable), isPrefix);
	}
	/// <summary>
	/// A zero category is ignored. Otherwise the flag lands at the lowest set bit and applies to
	/// every category sharing that bit.
	/// </summary>
	public static void SetPrefix(ulong variable, bool isPrefix)
	{
		Nullable<byte> firstBit = GetFirstBit(variable);

		if(firstBit != null) {
			CategoryPrefix[firstBit.Value] = isPrefix;
		}
	}

	/// <summary>
	/// The name appears only when the prefix flag of the lowest bit is on. The category's ToString
	/// gives the text, so Default with its prefix on shows "[Default]".
	/// </summary>
	private static string GetName(Enum variable)
	{
		UInt64 number = Convert.ToUInt64(variable);

		return variable != null && GetPrefix(number)
								? variable.ToString()
								: String.Empty;
	}
	/// <summary>
	/// Builds one of four layouts depending on whether color and name are empty. For example, color
	/// "#ff0000", name "Default" and "hi" give "&lt;color=#ff0000&gt;▷ [Default] hi&lt;/color&gt;".
	/// </summary>
	private static string Get_Message(string color, string category, object message)
	{
		return string.IsNullOrEmpty(color)
								? string.IsNullOrEmpty(category)
											? Marker + message
											: Marker + "[" + category + "] " + message
								: string.IsNullOrEmpty(category)
											? "<color=" + color + ">" + Marker + message + "</color>"
											: "<color=" + color + ">" + Marker + "[" + category + "] " + message + "</color>";
	}
	/// <summary>
	/// The array overload of Log_Normal binds here. Parts are joined with no separator, so ("hp ",
	/// 5) becomes "hp 5".
	/// </summary>
	private static string Get_Message(string color, string category, params object[] message)
	{
		string log = String.Concat(message);

		return string.IsNullOrEmpty(color)
								? string.IsNullOrEmpty(category)
											? Marker + log
											: Marker + "[" + category + "] " + log
								: string.IsNullOrEmpty(category)
											? "<color=" + color + ">" + Marker + log + "</color>"
											: "<color=" + color + ">" + Marker + "[" + category + "] " + log + "</color>";
	}
	/// <summary>
	/// Puts the marker and work name on the first line, then the exception message and stack trace
	/// on their own lines. Callers pass only a non-null exception.
	/// </summary>
	private static string Get_Exception(string WorkName, System.Exception Error)
	{
		return Marker_Exception + WorkName + "\n" + Error.Message + "\n" + Error.StackTrace;
	}

	/// <summary>
	/// Assert is sent on as an error, here and in the array and format versions below.
	/// </summary>
	private static void Log_Normal(LogType type, Enum category, object message, UnityEngine.Object context = null)
	{
		// Receives the category's numeric value from the filter test, which is reused for the
		// color lookup. A filtered message returns before any string is built.
		UInt64 number;

		// 플레그가 지워진 상태
		if(HasFlag(F_Category, category, out number) == false) {
			return;
		}

		string log = Get_Message(GetColor(type, number), GetName(category), message);

		switch(type) {
			case LogType.Log		: if(context == null) Debug.Log(log); else Debug.Log(log, context);
									  break;

			case LogType.Warning	: if(context == null) Debug.LogWarning(log); else Debug.LogWarning(log, context);
									  break;
					
			case LogType.Error		:
			case LogType.Assert		:
			case LogType.Exception	: if(context == null) Debug.LogError(log); else Debug.LogError(log, context);
									  break;
		}
	}
	/// <summary>
	/// Same flow as the single-object version, but the message parts are concatenated before
	/// wrapping.
	/// </summary>
	private static void Log_Normal(LogType Type, Enum category, object[] message, UnityEngine.Object context = null)
	{
		UInt64 number;

		// 플레그가 지워진 상태
		if(HasFlag(F_Category, category, out number) == false) {
			return;
		}

		string log = Get_Message(GetColor(Type, number), GetName(category), message);

		switch(Type) {
			case LogType.Log		: if(context == null) Debug.Log(log); else Debug.Log(log, context);
									  break;

			case LogType.Warning	: if(context == null) Debug.LogWarning(log); else Debug.LogWarning(log, context);
									  break;

			case LogType.Error		:
			case LogType.Assert		:
			case LogType.Exception	: if(context == null) Debug.LogError(log); else Debug.LogError(log, context);
									  break;
		}
	}

	/// <summary>
	/// The wrapping is applied to the format string itself, and Unity substitutes args afterwards,
	/// so "{0}" placeholders end up inside the colored, labeled text.
	/// </summary>
	private static void Log_Format(LogType Type, Enum category, UnityEngine.Object context, string format, params object[] args)
	{
		UInt64 number;

		// 플레그가 지워진 상태
		if(HasFlag(F_Category, category, out number) == false) {
			return;
		}

		string log = Get_Message(GetColor(Type, number), GetName(category), format);

		switch(Type) {
			case LogType.Log		: if(context == null) Debug.LogFormat(log, args); else Debug.LogFormat(context, log, args);
									  break;

			case LogType.Warning	: if(context == null) Debug.LogWarningFormat(log, args); else Debug.LogWarningFormat(context, log, args);
									  break;

			case LogType.Error		:
			case LogType.Assert		:
			case LogType.Exception	: if(context == null) Debug.LogErrorFormat(log, args); else Debug.LogErrorFormat(context, log, args);
									  break;
		}
	}
	
	#endregion

	#region Log

	/// <summary>
	/// With USE_DEBUG undefined, the compiler removes both the call and the evaluation of its
	/// arguments.
	/// </summary>
	[Conditional("USE_DEBUG")]
	public static void Log(object message)
	{
		Log_Normal(LogType.Log, F_DebugType.Default, message);
	}
	[Conditional("USE_DEBUG")]
	public static void Log(object message, UnityEngine.Object context)
	{
		Log_Normal(LogType.Log, F_DebugType.Default, message, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarning(object message)
	{
		Log_Normal(LogType.Warning, F_DebugType.Default, message);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
		Log_Normal(LogType.Warning, F_DebugType.Default, message, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertion(object message)
	{
		Log_Normal(LogType.Assert, F_DebugType.Default, message);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertion(object message, UnityEngine.Object context)
	{
		Log_Normal(LogType.Assert, F_DebugType.Default, message, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogError(object message)
	{
		Log_Normal(LogType.Error, F_DebugType.Default, message);
	}
	[Conditional("USE_DEBUG")]
	public static void LogError(object message, UnityEngine.Object context)
	{
		Log_Normal(LogType.Error, F_DebugType.Default, message, context);
	}

	/// <summary>
	/// A call with a single argument such as Log("x") binds to Log(object), not to this params
	/// overload.
	/// </summary>
	[Conditional("USE_DEBUG")]
	public static void Log(params object[] messageArray)
	{
		Log_Normal(LogType.Log, F_DebugType.Default, messageArray);
	}
	[Conditional("USE_DEBUG")]
	public static void Log(UnityEngine.Object context, params object[] messageArray)
	{
		Log_Normal(LogType.Log, F_DebugType.Default, messageArray, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarning(params object[] messageArray)
	{
		Log_Normal(LogType.Warning, F_DebugType.Default, messageArray);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarning(UnityEngine.Object context, params object[] messageArray)
	{
		Log_Normal(LogType.Warning, F_DebugType.Default, messageArray, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertion(params object[] messageArray)
	{
		Log_Normal(LogType.Assert, F_DebugType.Default, messageArray);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertion(UnityEngine.Object context, params object[] messageArray)
	{
		Log_Normal(LogType.Assert, F_DebugType.Default, messageArray, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogError(params object[] messageArray)
	{
		Log_Normal(LogType.Error, F_DebugType.Default, messageArray);
	}
	[Conditional("USE_DEBUG")]
	public static void LogError(UnityEngine.Object context, params object[] messageArray)
	{
		Log_Normal(LogType.Error, F_DebugType.Default, messageArray, context);
	}

	/// <summary>
	/// These overloads without a category use Default and pass a null context, so Unity's overload
	/// without context is chosen.
	/// </summary>
	[Conditional("USE_DEBUG")]
	public static void LogFormat(string format, params object[] args)
	{
		Log_Format(LogType.Log, F_DebugType.Default, null, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogFormat(UnityEngine.Object context, string format, params object[] args)
	{
		Log_Format(LogType.Log, F_DebugType.Default, context, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarningFormat(string format, params object[] args)
	{
		Log_Format(LogType.Warning, F_DebugType.Default, null, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarningFormat(UnityEngine.Object context, string format, params object[] args)
	{
		Log_Format(LogType.Warning, F_DebugType.Default, context, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertionFormat(string format, params object[] args)
	{
		Log_Format(LogType.Assert, F_DebugType.Default, null, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertionFormat(UnityEngine.Object context, string format, params object[] args)
	{
		Log_Format(LogType.Assert, F_DebugType.Default, context, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogErrorFormat(string format, params object[] args)
	{
		Log_Format(LogType.Error, F_DebugType.Default, null, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogErrorFormat(UnityEngine.Object context, string format, params object[] args)
	{
		Log_Format(LogType.Error, F_DebugType.Default, context, format, args);
	}

	/// <summary>
	/// These overloads filter by the given category, so a message is dropped whenever any of its
	/// bits is cleared in F_Category.
	/// </summary>
	[Conditional("USE_DEBUG")]
	public static void Log(Enum category, object message)
	{
		Log_Normal(LogType.Log, category, message);
	}
	[Conditional("USE_DEBUG")]
	public static void Log(Enum category, object message, UnityEngine.Object context)
	{
		Log_Normal(LogType.Log, category, message, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarning(Enum category, object message)
	{
		Log_Normal(LogType.Warning, category, message);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarning(Enum category, object message, UnityEngine.Object context)
	{
		Log_Normal(LogType.Warning, category, message, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertion(Enum category, object message)
	{
		Log_Normal(LogType.Assert, category, message);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertion(Enum category, object message, UnityEngine.Object context)
	{
		Log_Normal(LogType.Assert, category, message, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogError(Enum category, object message)
	{
		Log_Normal(LogType.Error, category, message);
	}
	[Conditional("USE_DEBUG")]
	public static void LogError(Enum category, object message, UnityEngine.Object context)
	{
		Log_Normal(LogType.Error, category, message, context);
	}

	[Conditional("USE_DEBUG")]
	public static void Log(Enum category, params object[] messageArray)
	{
		Log_Normal(LogType.Log, category, messageArray);
	}
	[Conditional("USE_DEBUG")]
	public static void Log(Enum category, UnityEngine.Object context, params object[] messageArray)
	{
		Log_Normal(LogType.Log, category, messageArray, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarning(Enum category, params object[] messageArray)
	{
		Log_Normal(LogType.Warning, category, messageArray);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarning(Enum category, UnityEngine.Object context, params object[] messageArray)
	{
		Log_Normal(LogType.Warning, category, messageArray, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertion(Enum category, params object[] messageArray)
	{
		Log_Normal(LogType.Assert, category, messageArray);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertion(Enum category, UnityEngine.Object context, params object[] messageArray)
	{
		Log_Normal(LogType.Assert, category, messageArray, context);
	}
	[Conditional("USE_DEBUG")]
	public static void LogError(Enum category, params object[] messageArray)
	{
		Log_Normal(LogType.Error, category, messageArray);
	}
	[Conditional("USE_DEBUG")]
	public static void LogError(Enum category, UnityEngine.Object context, params object[] messageArray)
	{
		Log_Normal(LogType.Error, category, messageArray, context);
	}

	[Conditional("USE_DEBUG")]
	public static void LogFormat(Enum category, string format, params object[] args)
	{
		Log_Format(LogType.Log, category, null, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogFormat(Enum category, UnityEngine.Object context, string format, params object[] args)
	{
		Log_Format(LogType.Log, category, context, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarningFormat(Enum category, string format, params object[] args)
	{
		Log_Format(LogType.Warning, category, null, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogWarningFormat(Enum category, UnityEngine.Object context, string format, params object[] args)
	{
		Log_Format(LogType.Warning, category, context, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertionFormat(Enum category, string format, params object[] args)
	{
		Log_Format(LogType.Assert, category, null, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogAssertionFormat(Enum category, UnityEngine.Object context, string format, params object[] args)
	{
		Log_Format(LogType.Assert, category, context, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogErrorFormat(Enum category, string format, params object[] args)
	{
		Log_Format(LogType.Error, category, null, format, args);
	}
	[Conditional("USE_DEBUG")]
	public static void LogErrorFormat(Enum category, UnityEngine.Object context, string format, params object[] args)
	{
		Log_Format(LogType.Error, category, context, format, args);
	}

	/// <summary>
	/// Skips the category filter and the color and prefix tables, and always writes through
	/// LogError.
	/// </summary>
	[Conditional("USE_DEBUG")]
	public static void LogException(string WorkName, System.Exception Error)
	{
		// A null exception logs nothing.
		if (Error == null)
			return;

		Debug.LogError(Get_Exception(WorkName, Error));
	}
	[Conditional("USE_DEBUG")]
	public static void LogException(string WorkName, Exception Error, UnityEngine.Object context)
	{
		if(Error == null) return;

		Debug.LogError(Get_Exception(WorkName, Error), context);
	}

	#endregion
}
