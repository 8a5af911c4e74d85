/*
 * Declares the managed entry points into a native video-decoding library, along with the flag
 * constants, struct layouts and callback delegates those entry points exchange. NativeMethods
 * holds the DllImport declarations. Nearly every per-movie call takes, as its first argument, the
 * IntPtr that BinkOpen or BinkOpenWithOptions returned. Calls with no handle argument, such as
 * BinkSetIO, BinkSetMemory, BinkSetSoundTrack, BinkSetFrameRate and BinkSetIOSize, act on
 * library-wide state instead. NativeConstants supplies int bit values to OR into the flags and
 * control arguments, and also string constants that carry only C preprocessor text. The structs
 * mirror native memory field by field and are passed by ref so the native side can read or fill
 * them, while the delegates give the shapes of callbacks that native code calls back into.
 */
using System;
using System.Runtime.InteropServices;

namespace Evtero.Internal.NativeBindings.Bink
{

    /// <summary>
    /// Groups all bindings as nested types. The outer class is internal, so none of the nested
    /// public types can be reached from outside this assembly, whatever their own modifiers say.
    /// </summary>
    internal class BinkNativeWrapper
    {
        /// <summary>
        /// Each extern is bound by name to an export of the library named in BinkLibrary when it is
        /// first called. A missing library or entry point therefore shows up as
        /// DllNotFoundException or EntryPointNotFoundException at that call, not when the class
        /// loads. No declaration sets CharSet, SetLastError or CallingConvention, so the DllImport
        /// defaults apply to all of them.
        /// </summary>
        public class NativeMethods
        {
            /// <summary>
            /// The name has no prefix or extension, and the runtime adds the platform's usual
            /// decoration when it probes, so on a Linux-style system it looks for
            /// libBinkAndroid.so. Every declaration below refers to this constant, so renaming the
            /// native file means changing only this value.
            /// </summary>
            const string BinkLibrary = "BinkAndroid";
        
            /// <summary>
            /// Takes the message as a raw pointer rather than a string. The caller must put the
            /// text into unmanaged memory itself and decides when that memory is freed.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkSetError")]
            public static extern void BinkSetError(IntPtr err);

            /// <summary>
            /// Returns a raw pointer with no marshaling declared. Managed code has to turn it into
            /// text itself, for example with one of the Marshal.PtrToString methods.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkGetError")]
            public static extern IntPtr BinkGetError();

            /// <summary>
            /// The returned IntPtr is the handle the per-movie methods below take as their first
            /// argument. flags is built by OR-ing the positive open constants, e.g. BINKPRELOADALL
            /// | BINKNOSKIP = 8192 + 524288 = 532480. A constant int expression in range converts
            /// to UInt32 without a cast.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkOpen")]
            public static extern IntPtr BinkOpen(UInt32 key, UInt32 flags);

            /// <summary>
            /// name is a pointer, so the caller marshals the name into unmanaged memory and owns
            /// that memory. boo goes by ref. Because BINK_OPEN_OPTIONS contains a delegate field,
            /// the struct is copied into native form for the call and copied back afterwards,
            /// rather than being pinned.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkOpenWithOptions")]
            public static extern IntPtr BinkOpenWithOptions(IntPtr name, ref BINK_OPEN_OPTIONS boo,uint flags);

            /// <summary>
            /// BINKFRAMEBUFFERS holds only ints, uints and IntPtrs, so it is blittable. The ref
            /// argument hands the native side the address of the caller's own struct for the
            /// duration of the call. The same struct type goes to BinkRegisterFrameBuffers.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkGetFrameBuffersInfo")]
            public static extern void BinkGetFrameBuffersInfo(IntPtr bink, ref BINKFRAMEBUFFERS bf);

            /// <summary>
            /// Only the struct itself is pinned, and only during this call. Any BINKPLANE.Buffer
            /// that points into a managed array must be pinned separately for as long as the native
            /// side may use it.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkRegisterFrameBuffers")]
            public static extern void BinkRegisterFrameBuffers(IntPtr bink, ref BINKFRAMEBUFFERS bf);

            [DllImport(BinkLibrary, EntryPoint = "BinkDoFrame")]
            public static extern Int32 BinkDoFrame(IntPtr bnk);

            /// <summary>
            /// which_planes is uint while the BINKDOFRAME* constants are int. Positive combinations
            /// convert implicitly, e.g. BINKDOFRAMEHALF1 | BINKDOFRAMESTART = 1 + 256 = 257.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkDoFramePlane")]
            public static extern Int32 BinkDoFramePlane(IntPtr bnk, uint which_planes);

            [DllImport(BinkLibrary, EntryPoint = "BinkNextFrame")]
            public static extern void BinkNextFrame(IntPtr bnk);

            [DllImport(BinkLibrary, EntryPoint = "BinkWait")]
            public static extern Int32 BinkWait(IntPtr bnk);

            /// <summary>
            /// IntPtr is a plain value, so closing does not clear the caller's copy of the handle.
            /// Setting it to IntPtr.Zero afterwards keeps later calls from passing the old address
            /// again.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkClose")]
            public static extern void BinkClose(IntPtr bnk);

            /// <summary>
            /// pause is an Int32, not a bool, so callers pass 0 or a nonzero value explicitly. The
            /// onoff arguments of BinkSetVideoOnOff, BinkSetSoundOnOff and BinkSetWillLoop work the
            /// same way.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkPause")]
            public static extern Int32 BinkPause(IntPtr bnk, Int32 pause);

            /// <summary>
            /// dest is a raw pointer into a destination image of destheight rows spaced destpitch
            /// bytes apart, and destpitch is the only signed size argument. flags mixes a
            /// BINKSURFACE* format (the low four bits) with the BINKSURFACESLOW/DIRECT and
            /// BINKCOPY* bits. BINKCOPYALL is negative as an int, so the result needs an unchecked
            /// cast: unchecked((uint)(BINKSURFACE32 | BINKCOPYALL)) is 0x80000003.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkCopyToBuffer")]
            public static extern Int32 BinkCopyToBuffer(IntPtr bnk, IntPtr dest, Int32 destpitch, UInt32 destheight, UInt32 destx, UInt32 desty, UInt32 flags);

            /// <summary>
            /// Takes the same destination arguments as BinkCopyToBuffer, plus a source rectangle
            /// given by srcx, srcy, srcw and srch. The flags follow the same bit layout and the
            /// same unchecked-cast rule.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkCopyToBufferRect")]
            public static extern Int32 BinkCopyToBufferRect(IntPtr bnk, IntPtr dest, Int32 destpitch, UInt32 destheight, UInt32 destx, UInt32 desty, UInt32 srcx, UInt32 srcy, UInt32 srcw, UInt32 srch, UInt32 flags);

            [DllImport(BinkLibrary, EntryPoint = "BinkGetRects")]
            public static extern Int32 BinkGetRects(IntPtr bnk, uint flags);

            /// <summary>
            /// flags is Int32 here, so OR-ed BINKGOTO* values pass without a cast, e.g.
            /// BINKGOTOQUICK | BINKGOTOQUICKSOUND = 3.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkGoto")]
            public static extern void BinkGoto(IntPtr bnk, UInt32 frame, Int32 flags);

            /// <summary>
            /// flags takes one of BINKGETKEYPREVIOUS (0), BINKGETKEYNEXT (1) or BINKGETKEYCLOSEST
            /// (2), optionally OR-ed with BINKGETKEYNOTEQUAL (128). For example BINKGETKEYNEXT |
            /// BINKGETKEYNOTEQUAL = 129, and its low bits still read as 1.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkGetKeyFrame")]
            public static extern UInt32 BinkGetKeyFrame(IntPtr bnk, UInt32 frame, Int32 flags);

            [DllImport(BinkLibrary, EntryPoint = "BinkFreeGlobals")]
            public static extern void BinkFreeGlobals();

            /// <summary>
            /// output is an untyped pointer, so the caller allocates and frees the memory it points
            /// to. The BINKPLATFORM* constants (1, 2 and 1024) fit the Int32 first argument without
            /// a cast.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkGetPlatformInfo")]
            public static extern Int32 BinkGetPlatformInfo(Int32 bink_platform_enum, IntPtr output);

            [DllImport(BinkLibrary, EntryPoint = "BinkSetVideoOnOff")]
            public static extern Int32 BinkSetVideoOnOff(IntPtr bnk, Int32 onoff);
            [DllImport(BinkLibrary, EntryPoint = "BinkSetSoundOnOff")]
            public static extern Int32 BinkSetSoundOnOff(IntPtr bnk, Int32 onoff);

            [DllImport(BinkLibrary, EntryPoint = "BinkSetVolume")]
            public static extern void BinkSetVolume(IntPtr bnk, UInt32 trackid, Int32 volume);

            [DllImport(BinkLibrary, EntryPoint = "BinkSetPan")]
            public static extern void BinkSetPan(IntPtr bnk, UInt32 trackid, Int32 pan);

            /// <summary>
            /// Each ref to a single uint or int marshals as a pointer to that location. To pass
            /// several entries, pass the first element of an array (ref indexes[0], ref volumes[0])
            /// with total no larger than either array's length. A blittable array element is pinned
            /// only for the duration of the call.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkSetSpeakerVolumes")]
            public static extern void BinkSetSpeakerVolumes(IntPtr bnk, UInt32 trackid, ref UInt32 speaker_indexes, ref Int32 volumes, UInt32 total);

            [DllImport(BinkLibrary, EntryPoint = "BinkService")]
            public static extern void BinkService(IntPtr bink);

            [DllImport(BinkLibrary, EntryPoint = "BinkShouldSkip")]
            public static extern Int32 BinkShouldSkip(IntPtr bink);

            /// <summary>
            /// Takes no movie handle and writes through out_pal. The caller supplies the memory,
            /// and it must be large enough for whatever the native side writes there.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkGetPalette")]
            public static extern void BinkGetPalette(IntPtr out_pal);

            /// <summary>
            /// control combines BINKBGIOSUSPEND (1) or BINKBGIORESUME (2) with BINKBGIOWAIT, which
            /// is bit 31 and negative as an int. unchecked((uint)(BINKBGIOSUSPEND | BINKBGIOWAIT))
            /// gives 0x80000001. A plain (uint) cast of that negative constant expression fails to
            /// compile.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkControlBackgroundIO")]
            public static extern Int32 BinkControlBackgroundIO(IntPtr bink, UInt32 control);

            [DllImport(BinkLibrary, EntryPoint = "BinkSetWillLoop")]
            public static extern void BinkSetWillLoop(IntPtr bink, Int32 onoff);

            /// <summary>
            /// Thread numbers are Int32 here and in the two stop calls, but uint in
            /// BinkDoFrameAsync. The same number therefore needs a cast when it moves between these
            /// methods.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkStartAsyncThread")]
            public static extern Int32 BinkStartAsyncThread(Int32 thread_num, IntPtr param);

            [DllImport(BinkLibrary, EntryPoint = "BinkDoFrameAsync")]
            public static extern Int32 BinkDoFrameAsync(IntPtr bink, uint yplane_thread_num, uint other_work_thread_num);

            [DllImport(BinkLibrary, EntryPoint = "BinkDoFrameAsyncWait")]
            public static extern Int32 BinkDoFrameAsyncWait(IntPtr bink, Int32 us);

            [DllImport(BinkLibrary, EntryPoint = "BinkRequestStopAsyncThread")]
            public static extern Int32 BinkRequestStopAsyncThread(Int32 thread_num);

            [DllImport(BinkLibrary, EntryPoint = "BinkWaitStopAsyncThread")]
            public static extern Int32 BinkWaitStopAsyncThread(Int32 thread_num);

            /// <summary>
            /// Returns the track as a raw pointer. It can go straight to the IntPtr overload of
            /// BinkCloseTrack, whereas BinkGetTrackData and the ref overload take a BINKTRACK
            /// struct.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkOpenTrack")]
            public static extern IntPtr BinkOpenTrack(IntPtr bnk, UInt32 trackindex);

            /// <summary>
            /// Two declarations bind the same BinkCloseTrack export, and C# picks between them by
            /// argument type. This overload takes a ref BINKTRACK, which marshals as the address of
            /// the managed struct because BINKTRACK is blittable. The next overload takes an IntPtr
            /// unchanged.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkCloseTrack")]
            public static extern void BinkCloseTrack(ref BINKTRACK bnkt);

            [DllImport(BinkLibrary, EntryPoint = "BinkCloseTrack")]
            public static extern void BinkCloseTrack(IntPtr bnkt);

            [DllImport(BinkLibrary, EntryPoint = "BinkGetTrackData")]
            public static extern UInt32 BinkGetTrackData(ref BINKTRACK bnkt, IntPtr dest);

            /// <summary>
            /// The three queries here take a trackindex. BinkSetVolume, BinkSetPan and
            /// BinkSetSpeakerVolumes take a trackid instead, which by parameter name is what
            /// BinkGetTrackID returns for an index.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkGetTrackType")]
            public static extern UInt32 BinkGetTrackType(IntPtr bnk, UInt32 trackindex);

            [DllImport(BinkLibrary, EntryPoint = "BinkGetTrackMaxSize")]
            public static extern UInt32 BinkGetTrackMaxSize(IntPtr bnk, UInt32 trackindex);

            [DllImport(BinkLibrary, EntryPoint = "BinkGetTrackID")]
            public static extern UInt32 BinkGetTrackID(IntPtr bnk, UInt32 trackindex);

            /// <summary>
            /// BINKSUMMARY, like BINKREALTIME used by BinkGetRealtime, holds only uint fields. It
            /// is blittable, so the native side writes directly into the caller's struct through
            /// the ref.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkGetSummary")]
            public static extern void BinkGetSummary(IntPtr bnk, ref BINKSUMMARY sum);

            [DllImport(BinkLibrary, EntryPoint = "BinkGetRealtime")]
            public static extern void BinkGetRealtime(IntPtr bink, ref BINKREALTIME run, UInt32 frames);

            /// <summary>
            /// This setter and the ones after it take no movie handle, so they change library-wide
            /// settings. BINK_OPEN_OPTIONS carries fields for the same settings that travel with
            /// one BinkOpenWithOptions call: FileOffset, ForceRate/ForceRateDiv, IOBufferSize,
            /// Simulate and TotTracks/TrackNums.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkSetFileOffset")]
            public static extern void BinkSetFileOffset(UInt32 offset);

            /// <summary>
            /// tr is a raw pointer to caller-allocated memory sized to total_tracks entries.
            /// BINK_OPEN_OPTIONS pairs TotTracks with TrackNums in the same count-plus-pointer way.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkSetSoundTrack")]
            public static extern void BinkSetSoundTrack(UInt32 total_tracks, IntPtr tr);

            /// <summary>
            /// A delegate argument marshals to a native function pointer that is valid only while
            /// the delegate object stays alive. If native code keeps that pointer after this call
            /// returns, hold the delegate in a static field or similar so the garbage collector
            /// cannot reclaim it. The same rule applies to BinkSetSoundSystem, BinkSetMemory and
            /// BINK_OPEN_OPTIONS.UserOpen.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkSetIO")]
            public static extern void BinkSetIO(BINKIOOPEN io);

            [DllImport(BinkLibrary, EntryPoint = "BinkSetFrameRate")]
            public static extern void BinkSetFrameRate(UInt32 forcerate, UInt32 forceratediv);

            [DllImport(BinkLibrary, EntryPoint = "BinkSetSimulate")]
            public static extern void BinkSetSimulate(UInt32 sim);

            [DllImport(BinkLibrary, EntryPoint = "BinkSetIOSize")]
            public static extern void BinkSetIOSize(UInt32 iosize);

            /// <summary>
            /// open is a managed callback that itself returns a BINKSNDOPEN delegate, so two
            /// delegates cross the boundary. Both fall under the lifetime rule described above
            /// BinkSetIO.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkSetSoundSystem")]
            public static extern Int32 BinkSetSoundSystem(BINKSNDSYSOPEN open, UInt32 param);

            /// <summary>
            /// The marshaler wraps the returned native function pointer in a BINKSNDOPEN delegate.
            /// The BinkSoundUseOAL text passes this function to BinkSetSoundSystem with param 0.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkOpenRADSS")]
            public static extern BINKSNDOPEN BinkOpenRADSS(UInt32 param);

            /// <summary>
            /// a and f form an allocate/free pair of callbacks. BINKMEMALLOC hands back a block as
            /// an IntPtr, and BINKMEMFREE receives a pointer of the same kind.
            /// </summary>
            [DllImport(BinkLibrary, EntryPoint = "BinkSetMemory")]
            public static extern void BinkSetMemory(BINKMEMALLOC a, BINKMEMFREE f);
        }
        /// <summary>
        /// Only the int constants are usable values here. Each string constant stores the text of a
        /// C preprocessor definition, so none of them can be passed to NativeMethods in place of a
        /// number.
        /// </summary>
        public class NativeConstants
        {
            public const string __BINKH__ = "";
            public const string EXPMACRO = "";
            public const string EXPGROUP = "(dummy)";
            public const string BinkVersion = "\"1.99r\"      EXPMACRO"; // C expression 1
            public const string BinkMajorVersion = "1    EXPMACRO"; // C expression 2
            public const string BinkMinorVersion = "9    EXPMACRO"; // C expression 3
            public const string BinkBuildNumber = "99    EXPMACRO"; // C expression 4
            public const string BinkCustomization = "16    EXPMACRO"; // C expression 5
            public const string BinkDate = "\"2012-06-05\" EXPMACRO"; // C expression 6

            public const string __RADRR_COREH__ = "";
            public const string RADCOPYRIGHT = "Copyright (C) 1994-2011, RAD Game Tools, Inc.";
            public const string RADSTRUCT = "struct";
            public const string RADRESTRICT = "__restrict";
            public const string __RADX86__ = "";
            public const string __RADMMX__ = "";
            public const string __RADLITTLEENDIAN__ = "";
            public const string __RADNT__ = "";
            public const string __RADWIN__ = "";
            public const string __RAD32__ = "";
            public const string RADINLINE = "__inline";
            public const string __RADBSD__ = "";
            public const string __RADPOSIX__ = "";
            public const string RADTODO = "(str)"; // C macro (variadic: str)
            public const string RADLINK = "";
            public const string RADEXPLINK = "";
            public const string RADEXPFUNC = "";
            public const string RADASMLINK = "";
            public const string _WINDOWS = "";
            public const string RADDEFFUNC = "";
            public const string RADDEFSTART = "";
            public const string RADDEFEND = "";
            public const string RADDEFINEDATA = "";
            public const string RADDECLAREDATA = "extern";
            public const string RADDEFAULT = "( val )"; // C macro (variadic: val)
            public const string RR_NAMESPACE = "";
            public const string RR_NAMESPACE_START = "";
            public const string RR_NAMESPACE_END = "";
            public const string RR_NAMESPACE_USE = "";
            public const string RAD_ALIGN = "(type,var,num) type __attribute__ ((aligned (num))) var"; // C macro (variadic: type, var, num)
            public const string RAD_TLS = "(type,var) __declspec(thread) type var"; // C macro (variadic: type, var)
            /// <summary>
            /// RAD_U32 and RAD_S32 name plain 32-bit C ints, which correspond to the uint and Int32
            /// fields throughout the structs below. RAD_U16, RAD_S16, RAD_U64 and RAD_S64
            /// correspond to C#'s ushort, short, ulong and long.
            /// </summary>
            public const string RAD_S8 = "signed char";
            public const string RAD_U8 = "unsigned char";
            public const string RAD_U32 = "unsigned int";
            public const string RAD_S32 = "signed int";
            public const string RAD_SINTa = "signed int";
            public const string RAD_UINTa = "unsigned int";
            public const string RAD_F32 = "float";
            public const string RAD_F64 = "double";
            public const string RAD_F64_OR_32 = "double";
            public const string RAD_U64 = "unsigned long long";
            public const string RAD_S64 = "signed long long";
            public const string PTR4 = "";
            public const string RAD_U16 = "unsigned short";
            public const string RAD_S16 = "signed short";
            /// <summary>
            /// These constants describe 32-bit pointers: 32 bits, 4 bytes each, and 8 bytes for
            /// two. The IntPtr fields in the structs below are sized by the running process
            /// instead, so in a 64-bit process each takes 8 bytes regardless of these values.
            /// </summary>
            public const int RAD_PTRBITS = 32;
            public const int RAD_PTRBYTES = 4;
            public const int RAD_TWOPTRBYTES = 8;
            public const string RAD_UINTr = "unsigned int";
            public const string RAD_SINTr = "signed int";
            public const string RADFORCEINLINE = "__forceinline";
            public const string RADNOINLINE = "__declspec(noinline)";
            public const string RADUNREACHABLE = "__assume(0)";
            public const string RADASSUME = "(exp) __assume(exp)"; // C macro (variadic: exp)
            /// <summary>
            /// Checks that ptr masked with alignment - 1 equals offset. With alignment 16 and
            /// offset 4, a pointer ending in 0x24 gives 0x24 &amp; 15 = 4 and passes.
            /// </summary>
            public const string RAD_ALIGN_HINT = "(ptr,alignment,offset) RADASSUME( ((UINTa)(ptr) & ((alignment)-1)) == (UINTa)(offset) )"; // C macro (variadic: ptr, alignment, offset)
            public const string RAD_EXPECT = "(expr,cond) (expr)"; // C macro (variadic: expr, cond)
            public const string RAD_LIKELY = "(expr) RAD_EXPECT(expr,1)"; // C macro (variadic: expr)
            public const string RAD_UNLIKELY = "(expr) RAD_EXPECT(expr,0)"; // C macro (variadic: expr)
            public const string __RADX86ASM__ = "";
            public const string S8_DEFINED = "";
            public const string U8_DEFINED = "";
            public const string S16_DEFINED = "";
            public const string U16_DEFINED = "";
            public const string S32_DEFINED = "";
            public const string U32_DEFINED = "";
            public const string S64_DEFINED = "";
            public const string U64_DEFINED = "";
            public const string F32_DEFINED = "";
            public const string F64_DEFINED = "";
            public const string F64_OR_32_DEFINED = "";
            public const string SINTa_DEFINED = "";
            public const string UINTa_DEFINED = "";
            public const string UINTr_DEFINED = "";
            public const string SINTr_DEFINED = "";
            /// <summary>
            /// sizeof never evaluates its operand, so the expansion mentions x without running any
            /// code.
            /// </summary>
            public const string RR_UNUSED_VARIABLE = "(x) (void)(sizeof(x))"; // C macro (variadic: x)
            public const string RR_UINT3264 = "U32";
            public const string RR_STRINGIZE = "(L) #L"; // C macro (variadic: L)
            public const string RR_DO_MACRO = "(M,X) M(X)"; // C macro (variadic: M, X)
            public const string RR_STRINGIZE_DELAY = "(X) RR_DO_MACRO( RR_STRINGIZE, X )"; // C macro (variadic: X)
            public const string RR_LINESTRING = "RR_STRINGIZE_DELAY( __LINE__ )"; // C expression 1
            public const string RR_CAT = "(X,Y) X ## Y"; // C macro (variadic: X, Y)
            /// <summary>
            /// The same two-level trick applies to ## pasting. If __COUNTER__ is currently 3,
            /// RR_NUMBERNAME(tmp) becomes tmp3 rather than tmp__COUNTER__.
            /// </summary>
            public const string RR_STRING_JOIN = "(arg1,arg2) RR_STRING_JOIN_DELAY(arg1, arg2)"; // C macro (variadic: arg1, arg2)
            public const string RR_STRING_JOIN_DELAY = "(arg1,arg2) RR_STRING_JOIN_IMMEDIATE(arg1, arg2)"; // C macro (variadic: arg1, arg2)
            public const string RR_STRING_JOIN_IMMEDIATE = "(arg1,arg2) arg1 ## arg2"; // C macro (variadic: arg1, arg2)
            public const string RR_NUMBERNAME = "(name) RR_STRING_JOIN(name,__COUNTER__)"; // C macro (variadic: name)
            public const string sizeof32 = "(obj) ((S32)sizeof(obj))"; // C macro (variadic: obj)
            public const string RRBOOL_DEFINED = "";
            /// <summary>
            /// a and b each appear twice in the expansion, so an argument with side effects, such
            /// as i++, runs twice.
            /// </summary>
            public const string RR_MIN = "(a,b) ( (a) < (b) ? (a) : (b) )"; // C macro (variadic: a, b)
            public const string RR_MAX = "(a,b) ( (a) > (b) ? (a) : (b) )"; // C macro (variadic: a, b)
            public const string RR_ABS = "(a) ( ((a) < 0) ? -(a) : (a) )"; // C macro (variadic: a)
            /// <summary>
            /// The value is clamped to hi first and then to lo. RR_CLAMP(15, 0, 10) gives
            /// RR_MAX(RR_MIN(15, 10), 0) = 10, and RR_CLAMP(-3, 0, 10) gives 0.
            /// </summary>
            public const string RR_CLAMP = "(val,lo,hi) RR_MAX( RR_MIN(val,hi), lo )"; // C macro (variadic: val, lo, hi)
            /// <summary>
            /// Divides the whole size by one element's size. An int[10] with 4-byte ints gives 40 /
            /// 4 = 10.
            /// </summary>
            public const string RR_ARRAY_SIZE = "(array) ( sizeof(array)/sizeof(array[0]) )"; // C macro (variadic: array)
            /// <summary>
            /// Takes the member's address relative to a null base, which leaves only its offset. In
            /// a struct of two U32 fields a and b, the offset of b is 4.
            /// </summary>
            public const string RR_MEMBER_OFFSET = "(type,member) ( (size_t) (UINTa) &(((type *)0)->member) )"; // C macro (variadic: type, member)
            public const string RR_MEMBER_SIZE = "(type,member) ( sizeof( ((type *) 0)->member) )"; // C macro (variadic: type, member)
            public const string RR_MEMBER_OFFSET_PTR = "(type,member,ptr) ( (SINTa) &(((type *)(ptr))->member)  - (SINTa)(ptr) )"; // C macro (variadic: type, member, ptr)
            public const string RR_MEMBER_SIZE_PTR = "(type,member,ptr) ( sizeof( ((type *) (ptr))->member) )"; // C macro (variadic: type, member, ptr)
            /// <summary>
            /// Subtracts the member offset from the member pointer. A member at address 0x1004 with
            /// offset 4 gives an owner at 0x1000.
            /// </summary>
            public const string RR_MEMBER_TO_OWNER = "(type,member,ptr) (type *)( ((char *)(ptr)) - RR_MEMBER_OFFSET_PTR(type,member,ptr) )"; // C macro (variadic: type, member, ptr)
            public const string RR_PREFETCH_SEQUENTIAL = "(ptr,offset)"; // C macro (variadic: ptr, offset)
            public const string RR_PREFETCH_WRITE_INVALIDATE = "(ptr,offset)"; // C macro (variadic: ptr, offset)
            public const string RR_BREAK = "() __builtin_trap()"; // C macro (variadic: )
            public const int RR_CACHE_LINE_SIZE = 32;
            public const string RR_FUNCTION_NAME = "__FUNCTION__";
            /// <summary>
            /// Calls through g_fp_rrDisplayAssertion when it is set and otherwise yields 1, which
            /// RR_ASSERT_ALWAYS treats as a request to break. fp_rrDisplayAssertion at the end of
            /// this file has the matching five-argument shape.
            /// </summary>
            public const string rrDisplayAssertion = "(i,n,l,f,m) ( ( g_fp_rrDisplayAssertion ) ? (*g_fp_rrDisplayAssertion)(i,n,l,f,m) : 1 )"; // C macro (variadic: i, n, l, f, m)
            public const string RR_ASSERT_BREAK = "() RR_BREAK()"; // C macro (variadic: )
            /// <summary>
            /// Each expansion site gets its own static Ignored variable and passes its address to
            /// the handler, so the handler can change per-site state. The do/while(0) wrapper makes
            /// the macro act as a single statement after an if.
            /// </summary>
            public const string RR_ASSERT_ALWAYS = "(exp) do { static int Ignored=0; if ( ! (exp) ) { if ( rrDisplayAssertion(&Ignored,__FILE__,__LINE__,RR_FUNCTION_NAME,#exp) ) RR_ASSERT_BREAK(); } } while(0)";
            public const string RR_ASSERT_FAILURE_ALWAYS = "(str) do { static int Ignored=0; if ( rrDisplayAssertion(&Ignored,__FILE__,__LINE__,RR_FUNCTION_NAME,str) ) RR_ASSERT_BREAK(); } while(0)";
            /// <summary>
            /// Skips the handler entirely and breaks as soon as exp is false.
            /// </summary>
            public const string RR_ASSERT_LITE_ALWAYS = "(exp) do { if ( ! (exp) ) { RR_ASSERT_BREAK(); } } while(0)";
            /// <summary>
            /// In this configuration, RR_ASSERT and the plain variants below it, down to rrassert,
            /// have empty bodies, so the tested expression is never evaluated. Only the _ALWAYS,
            /// _RELEASE and _ALWAYS_NO_SHIP forms still check.
            /// </summary>
            public const string RR_ASSERT = "(exp)"; // C macro (variadic: exp)
            public const string RR_ASSERT_LITE = "(exp)"; // C macro (variadic: exp)
            public const string RR_ASSERT_NO_ASSUME = "(exp)"; // C macro (variadic: exp)
            public const string RR_DURING_ASSERT = "(exp)"; // C macro (variadic: exp)
            public const string RR_ASSERT_FAILURE = "(str)"; // C macro (variadic: str)
            public const string RR_CANT_GET_HERE = "() RADUNREACHABLE"; // C macro (variadic: )
            public const string RR_ASSERT_RELEASE = "(exp) RR_ASSERT_ALWAYS(exp)"; // C macro (variadic: exp)
            public const string RR_ASSERT_LITE_RELEASE = "(exp) RR_ASSERT_LITE_ALWAYS(exp)"; // C macro (variadic: exp)
            public const string RR_ASSERT_ALWAYS_NO_SHIP = "(exp) RR_ASSERT_ALWAYS(exp)"; // C macro (variadic: exp)
            public const string rrAssert = "(exp)"; // C macro (variadic: exp)
            public const string rrassert = "(exp)"; // C macro (variadic: exp)
            public const string RR_GET_PTR_POST = "";
            public const string RR_GET16_NATIVE = "(ptr) *((const U16 * RR_GET_PTR_POST)(ptr))"; // C macro (variadic: ptr)
            public const string RR_PUT16_NATIVE = "(ptr,val) *((U16 * RR_GET_PTR_POST)(ptr)) = (val)"; // C macro (variadic: ptr, val)
            /// <summary>
            /// offset counts bytes, not elements, because the addition happens on a char pointer.
            /// An offset of 2 moves one U16 forward, and an offset of 1 lands between two U16
            /// values.
            /// </summary>
            public const string RR_U16_PTR_OFFSET = "(ptr,offset) ((U16 * RR_GET_PTR_POST)((char *)(ptr) + (offset)))"; // C macro (variadic: ptr, offset)
            public const string RR_GET16_NATIVE_OFFSET = "(ptr,offset) *( RR_U16_PTR_OFFSET((ptr),offset) )"; // C macro (variadic: ptr, offset)
            public const string RR_PUT16_NATIVE_OFFSET = "(ptr,val,offset) *( RR_U16_PTR_OFFSET((ptr),offset)) = (val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_GET32_NATIVE = "(ptr) *((const U32 * RR_GET_PTR_POST)(ptr))"; // C macro (variadic: ptr)
            public const string RR_PUT32_NATIVE = "(ptr,val) *((U32 * RR_GET_PTR_POST)(ptr)) = (val)"; // C macro (variadic: ptr, val)
            public const string RR_U32_PTR_OFFSET = "(ptr,offset) ((U32 * RR_GET_PTR_POST)((char *)(ptr) + (offset)))"; // C macro (variadic: ptr, offset)
            public const string RR_GET32_NATIVE_OFFSET = "(ptr,offset) *( RR_U32_PTR_OFFSET((ptr),offset) )"; // C macro (variadic: ptr, offset)
            public const string RR_PUT32_NATIVE_OFFSET = "(ptr,val,offset) *( RR_U32_PTR_OFFSET((ptr),offset)) = (val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_GET64_NATIVE = "(ptr) *((const U64 * RR_GET_PTR_POST)(ptr))"; // C macro (variadic: ptr)
            public const string RR_PUT64_NATIVE = "(ptr,val) *((U64 * RR_GET_PTR_POST)(ptr)) = (val)"; // C macro (variadic: ptr, val)
            public const string RR_U64_PTR_OFFSET = "(ptr,offset) ((U64 * RR_GET_PTR_POST)((char *)(ptr) + (offset)))"; // C macro (variadic: ptr, offset)
            public const string RR_GET64_NATIVE_OFFSET = "(ptr,offset) *( RR_U64_PTR_OFFSET((ptr),offset) )"; // C macro (variadic: ptr, offset)
            public const string RR_PUT64_NATIVE_OFFSET = "(ptr,val,offset) *( RR_U64_PTR_OFFSET((ptr),offset)) = (val)"; // C macro (variadic: ptr, val, offset)
            /// <summary>
            /// With __RADLITTLEENDIAN__ defined, the _LE readers are the same plain loads as the
            /// _NATIVE ones, while the _BE readers further down swap bytes. The bytes 01 02 03 04
            /// read by RR_GET32_LE give 0x04030201, and read by RR_GET32_BE give 0x01020304.
            /// </summary>
            public const string RR_GET16_LE = "(ptr) *((const U16 * RR_GET_PTR_POST)(ptr))"; // C macro (variadic: ptr)
            public const string RR_PUT16_LE = "(ptr,val) *((U16 * RR_GET_PTR_POST)(ptr)) = (val)"; // C macro (variadic: ptr, val)
            public const string RR_GET16_LE_OFFSET = "(ptr,offset) *( RR_U16_PTR_OFFSET((ptr),offset) )"; // C macro (variadic: ptr, offset)
            public const string RR_PUT16_LE_OFFSET = "(ptr,val,offset) *( RR_U16_PTR_OFFSET((ptr),offset)) = (val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_GET32_LE = "(ptr) *((const U32 * RR_GET_PTR_POST)(ptr))"; // C macro (variadic: ptr)
            public const string RR_PUT32_LE = "(ptr,val) *((U32 * RR_GET_PTR_POST)(ptr)) = (val)"; // C macro (variadic: ptr, val)
            public const string RR_GET32_LE_OFFSET = "(ptr,offset) *( RR_U32_PTR_OFFSET((ptr),offset) )"; // C macro (variadic: ptr, offset)
            public const string RR_PUT32_LE_OFFSET = "(ptr,val,offset) *( RR_U32_PTR_OFFSET((ptr),offset)) = (val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_GET64_LE = "(ptr) *((const U64 * RR_GET_PTR_POST)(ptr))"; // C macro (variadic: ptr)
            public const string RR_PUT64_LE = "(ptr,val) *((U64 * RR_GET_PTR_POST)(ptr)) = (val)"; // C macro (variadic: ptr, val)
            public const string RR_GET64_LE_OFFSET = "(ptr,offset) *( RR_U64_PTR_OFFSET((ptr),offset) )"; // C macro (variadic: ptr, offset)
            public const string RR_PUT64_LE_OFFSET = "(ptr,val,offset) *( RR_U64_PTR_OFFSET((ptr),offset)) = (val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_BSWAP16 = "_byteswap_ushort";
            public const string RR_BSWAP32 = "_byteswap_ulong";
            public const string RR_BSWAP64 = "_byteswap_uint64";
            public const string RR_GET16_BE = "(ptr) RR_BSWAP16(*((U16 *)(ptr)))"; // C macro (variadic: ptr)
            public const string RR_PUT16_BE = "(ptr,val) *((U16 *)(ptr)) = RR_BSWAP16(val)"; // C macro (variadic: ptr, val)
            public const string RR_GET16_BE_OFFSET = "(ptr,offset) RR_BSWAP16(*RR_U16_PTR_OFFSET(ptr,offset))"; // C macro (variadic: ptr, offset)
            public const string RR_PUT16_BE_OFFSET = "(ptr,val,offset) *RR_U16_PTR_OFFSET(ptr,offset) = RR_BSWAP16(val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_GET32_BE = "(ptr) RR_BSWAP32(*((U32 *)(ptr)))"; // C macro (variadic: ptr)
            public const string RR_PUT32_BE = "(ptr,val) *((U32 *)(ptr)) = RR_BSWAP32(val)"; // C macro (variadic: ptr, val)
            public const string RR_GET32_BE_OFFSET = "(ptr,offset) RR_BSWAP32(*RR_U32_PTR_OFFSET(ptr,offset))"; // C macro (variadic: ptr, offset)
            public const string RR_PUT32_BE_OFFSET = "(ptr,val,offset) *RR_U32_PTR_OFFSET(ptr,offset) = RR_BSWAP32(val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_GET64_BE = "(ptr) RR_BSWAP64(*((U64 *)(ptr)))"; // C macro (variadic: ptr)
            public const string RR_PUT64_BE = "(ptr,val) *((U64 *)(ptr)) = RR_BSWAP64(val)"; // C macro (variadic: ptr, val)
            public const string RR_GET64_BE_OFFSET = "(ptr,offset) RR_BSWAP64(*RR_U64_PTR_OFFSET(ptr,offset))"; // C macro (variadic: ptr, offset)
            public const string RR_PUT64_BE_OFFSET = "(ptr,val,offset) *RR_U64_PTR_OFFSET(ptr,offset) = RR_BSWAP64(val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_GET32_OFFSET_LE = "(ptr,offset) *( RR_U32_PTR_OFFSET((ptr),offset) )"; // C macro (variadic: ptr, offset)
            public const string RR_GET32_OFFSET_BE = "(ptr,offset) RR_BSWAP32(*RR_U32_PTR_OFFSET(ptr,offset))"; // C macro (variadic: ptr, offset)
            public const string RR_PUT32_OFFSET_LE = "(ptr,val,offset) *( RR_U32_PTR_OFFSET((ptr),offset)) = (val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_PUT32_OFFSET_BE = "(ptr,val,offset) *RR_U32_PTR_OFFSET(ptr,offset) = RR_BSWAP32(val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_GET16_OFFSET_LE = "(ptr,offset) *( RR_U16_PTR_OFFSET((ptr),offset) )"; // C macro (variadic: ptr, offset)
            public const string RR_GET16_OFFSET_BE = "(ptr,offset) RR_BSWAP16(*RR_U16_PTR_OFFSET(ptr,offset))"; // C macro (variadic: ptr, offset)
            public const string RR_PUT16_OFFSET_LE = "(ptr,val,offset) *( RR_U16_PTR_OFFSET((ptr),offset)) = (val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_PUT16_OFFSET_BE = "(ptr,val,offset) *RR_U16_PTR_OFFSET(ptr,offset) = RR_BSWAP16(val)"; // C macro (variadic: ptr, val, offset)
            public const string RR_GET32_BE_UNALIGNED = "(ptr) RR_GET32_BE(ptr)"; // C macro (variadic: ptr)
            public const string RR_GET32_BE_UNALIGNED_OFFSET = "(ptr,offset) RR_GET32_BE_OFFSET(ptr,offset)"; // C macro (variadic: ptr, offset)
            public const string RR_GET16_BE_UNALIGNED = "(ptr) RR_GET16_BE(ptr)"; // C macro (variadic: ptr)
            public const string RR_GET16_BE_UNALIGNED_OFFSET = "(ptr,offset) RR_GET16_BE_OFFSET(ptr,offset)"; // C macro (variadic: ptr, offset)
            public const string RR_GET32_LE_UNALIGNED = "(ptr) RR_GET32_LE(ptr)"; // C macro (variadic: ptr)
            public const string RR_GET32_LE_UNALIGNED_OFFSET = "(ptr,offset) RR_GET32_LE_OFFSET(ptr,offset)"; // C macro (variadic: ptr, offset)
            public const string RR_GET16_LE_UNALIGNED = "(ptr) RR_GET16_LE(ptr)"; // C macro (variadic: ptr)
            public const string RR_GET16_LE_UNALIGNED_OFFSET = "(ptr,offset) RR_GET16_LE_OFFSET(ptr,offset)"; // C macro (variadic: ptr, offset)
            /// <summary>
            /// Bits shifted out at the top re-enter at the bottom. RR_ROTL32(0x80000001, 1) gives
            /// 0x00000003.
            /// </summary>
            public const string RR_ROTL32 = "(x,k) _lrotl((unsigned long)(x),(int)(k))"; // C macro (variadic: x, k)
            public const string RR_ROTL64 = "(x,k) _rotl64((unsigned __int64)(x),(int)(k))"; // C macro (variadic: x, k)
            /// <summary>
            /// A true exp yields an array of size 1. A false exp yields size -1, which the C
            /// compiler rejects, so the check fails at build time at no run-time cost.
            /// </summary>
            public const string RR_COMPILER_ASSERT = "(exp) typedef char RR_STRING_JOIN(_dummy_array, __LINE__) [ (exp) ? 1 : -1 ]"; // C macro (variadic: exp)
            /// <summary>
            /// This count equals the SizeConst on BINK.FrameRects. The attribute uses the literal 8
            /// rather than this constant, so the two have to be changed together.
            /// </summary>
            public const int BINKMAXDIRTYRECTS = 8;
            /// <summary>
            /// BINKFRAMEBUFFERS holds exactly two plane sets, Frame1 and Frame2, the same count as
            /// this value.
            /// </summary>
            public const int BINKMAXFRAMEBUFFERS = 2;
            public const string BINKMARKER1 = "'fKIB'";
            public const string BINKMARKER2 = "'gKIB'";
            public const string BINKMARKER3 = "'hKIB'";
            public const string BINKMARKER4 = "'iKIB'";
            public const string BINKMARKERV2 = "'b2BK'";
            /// <summary>
            /// Each open flag here is a distinct single bit, ranging from 1 &lt;&lt; 5
            /// (BINKFILEOFFSET, 32) to 1 &lt;&lt; 27 (BINKNOTHREADEDIO), so any set of them ORs
            /// without overlap. For example BINKALPHA | BINKNOSKIP = 1048576 + 524288 = 1572864.
            /// </summary>
            public const int BINKYAINVERT = 2048;
            public const int BINKFRAMERATE = 4096;
            public const int BINKPRELOADALL = 8192;
            public const int BINKSNDTRACK = 16384;
            public const int BINKOLDFRAMEFORMAT = 32768;
            public const int BINKRBINVERT = 65536;
            public const int BINKGRAYSCALE = 131072;
            public const int BINKNOSKIP = 524288;
            public const int BINKALPHA = 1048576;
            public const int BINKNOFILLIOBUF = 2097152;
            public const int BINKSIMULATE = 4194304;
            public const int BINKFILEHANDLE = 8388608;
            public const int BINKIOSIZE = 16777216;
            public const int BINKIOPROCESSOR = 33554432;
            public const int BINKFROMMEMORY = 67108864;
            public const int BINKNOTHREADEDIO = 134217728;
            public const int BINKNOFRAMEBUFFERS = 1024;
            public const int BINKNOYPLANE = 512;
            public const int BINKRUNNINGASYNC = 256;
            public const int BINKWILLLOOP = 128;
            public const int BINKDONTCLOSETHREADS = 64;
            public const int BINKFILEOFFSET = 32;

            /// <summary>
            /// BINKSURFACEFAST is 0, so it means only the absence of the SLOW (1 &lt;&lt; 27) and
            /// DIRECT (1 &lt;&lt; 26) bits. Those two bits have the same values as BINKNOTHREADEDIO
            /// and BINKFROMMEMORY, so a bit's meaning depends on which call's flags argument it is
            /// passed in.
            /// </summary>
            public const int BINKSURFACEFAST = 0;
            public const int BINKSURFACESLOW = 134217728;
            public const int BINKSURFACEDIRECT = 67108864;

            /// <summary>
            /// Bit 31 (BINKCOPYALL) is a flag of its own, written with an unchecked cast because
            /// 0x80000000 is outside int's range. The seven values below it are 1 through 7 shifted
            /// left by 28, forming a 3-bit field in bits 28 to 30, so pick one of them. OR-ing
            /// BINKCOPY2XH (1 &lt;&lt; 28) with BINKCOPY2XHI (2 &lt;&lt; 28) gives 3 &lt;&lt; 28,
            /// which is BINKCOPY2XW.
            /// </summary>
            public const int BINKCOPYALL = unchecked((int)(-2147483648)); // C expression 1
            public const int BINKCOPY2XH = 268435456;
            public const int BINKCOPY2XHI = 536870912;
            public const int BINKCOPY2XW = 805306368;
            public const int BINKCOPY2XWH = 1073741824;
            public const int BINKCOPY2XWHI = 1342177280;
            public const int BINKCOPY1XI = 1610612736;
            public const int BINKCOPYNOSCALING = 1879048192;

            /// <summary>
            /// Pixel formats are numbered 0 to 15 and fill the four bits that BINKSURFACEMASK
            /// selects, so flags &amp; BINKSURFACEMASK recovers the format. For example
            /// (BINKSURFACE565 | BINKSURFACESLOW) &amp; 15 = 10. BINKSURFACEYV12 equals the mask,
            /// so every 4-bit pattern names a format.
            /// </summary>
            public const int BINKSURFACEP8 = 0;
            public const int BINKSURFACE24 = 1;
            public const int BINKSURFACE24R = 2;
            public const int BINKSURFACE32 = 3;
            public const int BINKSURFACE32R = 4;
            public const int BINKSURFACE32A = 5;
            public const int BINKSURFACE32RA = 6;
            public const int BINKSURFACE4444 = 7;
            public const int BINKSURFACE5551 = 8;
            public const int BINKSURFACE555 = 9;
            public const int BINKSURFACE565 = 10;
            public const int BINKSURFACE655 = 11;
            public const int BINKSURFACE664 = 12;
            public const int BINKSURFACEYUY2 = 13;
            public const int BINKSURFACEUYVY = 14;
            public const int BINKSURFACEYV12 = 15;
            public const int BINKSURFACEMASK = 15;
            /// <summary>
            /// BINKGOTOQUICK and BINKGOTOQUICKSOUND are separate bits (1 and 2) and may be
            /// combined.
            /// </summary>
            public const int BINKGOTOQUICK = 1;
            public const int BINKGOTOQUICKSOUND = 2;
            public const int BINKGETKEYPREVIOUS = 0;
            public const int BINKGETKEYNEXT = 1;
            public const int BINKGETKEYCLOSEST = 2;
            public const int BINKGETKEYNOTEQUAL = 128;
            /// <summary>
            /// The HALF values use bits 0 and 1, and START and END use bits 8 and 9, so a half
            /// selector and a start or end marker can share one flags value.
            /// </summary>
            public const int BINKDOFRAMEHALF1 = 1;
            public const int BINKDOFRAMEHALF2 = 2;
            public const int BINKDOFRAMESTART = 256;
            public const int BINKDOFRAMEEND = 512;
            /// <summary>
            /// BINKPLATFORMSOUNDTHREAD and BINKPLATFORMIOTHREAD are 1 and 2, while
            /// BINKPLATFORMASYNCTHREADS is 1024.
            /// </summary>
            public const int BINKPLATFORMSOUNDTHREAD = 1;
            public const int BINKPLATFORMIOTHREAD = 2;
            public const int BINKPLATFORMASYNCTHREADS = 1024;
            /// <summary>
            /// This text maps onto BinkSetSpeakerVolumes with the volumes argument fixed at 0.
            /// BinkSetMixBinVolumes forwards every argument unchanged.
            /// </summary>
            public const string BinkSetMixBins = "(bnk,trackid,speaker_indexes,total) BinkSetSpeakerVolumes(bnk,trackid,speaker_indexes,0,total)"; // C macro (variadic: bnk, trackid, speaker_indexes, total)
            public const string BinkSetMixBinVolumes = "(bnk,trackid,speaker_indexes,volumes,total) BinkSetSpeakerVolumes(bnk,trackid,speaker_indexes,volumes,total)"; // C macro (variadic: bnk, trackid, speaker_indexes, volumes, total)
            /// <summary>
            /// SUSPEND and RESUME are 1 and 2. BINKBGIOWAIT occupies bit 31 and combines with
            /// either of them, which needs the unchecked cast shown at BinkControlBackgroundIO.
            /// </summary>
            public const int BINKBGIOSUSPEND = 1;
            public const int BINKBGIORESUME = 2;
            public const int BINKBGIOWAIT = unchecked((int)(-2147483648));
            /// <summary>
            /// The CPU feature bits are 1, 2, 4 and 8, so a value with all four set is 15.
            /// </summary>
            public const int BINK_CPU_MMX = 1;
            public const int BINK_CPU_3DNOW = 2;
            public const int BINK_CPU_SSE = 4;
            public const int BINK_CPU_SSE2 = 8;
            public const string BinkSoundUseDirectSound = "(lpDS) BinkSetSoundSystem(BinkOpenDirectSound,(UINTa)lpDS)"; // C macro (variadic: lpDS)
            public const string BinkSoundUseWaveOut = "() BinkSetSoundSystem(BinkOpenWaveOut,0)"; // C macro (variadic: )
            public const string BinkSoundUseXAudio2 = "(IXAudio2_ptr) BinkSetSoundSystem(BinkOpenXAudio2,(UINTa)IXAudio2_ptr)"; // C macro (variadic: IXAudio2_ptr)
            public const string BinkSoundUseMiles = "(hdigdriver) BinkSetSoundSystem(BinkOpenMiles,(UINTa)hdigdriver)"; // C macro (variadic: hdigdriver)
            public const string BinkSoundUseOAL = "() BinkSetSoundSystem(BinkOpenRADSS, 0);"; // C macro (variadic: )
            /// <summary>
            /// These scaling flags occupy the top byte one bit each, from BINKBUFFERSTRETCHXINT at
            /// bit 31 down to BINKBUFFERSHRINKY at bit 24. The top one is negative as an int, hence
            /// its unchecked cast.
            /// </summary>
            public const int BINKBUFFERSTRETCHXINT = unchecked((int)(-2147483648));
            public const int BINKBUFFERSTRETCHX = 1073741824;
            public const int BINKBUFFERSHRINKXINT = 536870912;
            public const int BINKBUFFERSHRINKX = 268435456;
            public const int BINKBUFFERSTRETCHYINT = 134217728;
            public const int BINKBUFFERSTRETCHY = 67108864;
            public const int BINKBUFFERSHRINKYINT = 33554432;
            public const int BINKBUFFERSHRINKY = 16777216;
            /// <summary>
            /// This is the OR of the eight scaling bits above: 0x80 + 0x40 + 0x20 + 0x10 + 0x08 +
            /// 0x04 + 0x02 + 0x01 in the top byte gives 0xFF000000, which is -16777216 as an int.
            /// flags &amp; BINKBUFFERSCALES therefore isolates every scaling choice at once.
            /// </summary>
            public const int BINKBUFFERSCALES = unchecked((int)-16777216); // C expression 5
            public const int BINKBUFFERRESOLUTION = 8388608;
            /// <summary>
            /// Buffer types run from 0 to BINKBUFFERLAST (10). BINKBUFFERTYPEMASK (31) covers bits
            /// 0 to 4 and stays clear of BINKBUFFERRESOLUTION (bit 23) and the scaling byte, so
            /// (BINKBUFFERDIBSECTION | BINKBUFFERSTRETCHX) &amp; 31 = 2.
            /// </summary>
            public const int BINKBUFFERAUTO = 0;
            public const int BINKBUFFERPRIMARY = 1;
            public const int BINKBUFFERDIBSECTION = 2;
            public const int BINKBUFFERYV12OVERLAY = 3;
            public const int BINKBUFFERYUY2OVERLAY = 4;
            public const int BINKBUFFERUYVYOVERLAY = 5;
            public const int BINKBUFFERYV12OFFSCREEN = 6;
            public const int BINKBUFFERYUY2OFFSCREEN = 7;
            public const int BINKBUFFERUYVYOFFSCREEN = 8;
            public const int BINKBUFFERRGBOFFSCREENVIDEO = 9;
            public const int BINKBUFFERRGBOFFSCREENSYSTEM = 10;
            public const int BINKBUFFERLAST = 10;
            public const int BINKBUFFERTYPEMASK = 31;
        }

        /// <summary>
        /// Sequential layout is the C# default for structs, so fields sit in declaration order and
        /// this struct matches native memory only while every field keeps its type and position.
        /// The string and array fields make it non-blittable, so reading it with
        /// Marshal.PtrToStructure produces a copy, and later native changes do not show up in that
        /// copy.
        /// </summary>
        public struct BINK {
            public uint Width;
            public uint Height;
            public uint Frames;
            public uint FrameNum;
            public uint LastFrameNum;
            public uint FrameRate;
            public uint FrameRateDiv;
            public uint ReadError;
            public uint OpenFlags;
            public uint BinkType;
            public uint Size;
            public uint FrameSize;
            public uint SndSize;
            public uint FrameChangePercent;
            public Int32 NumTracks;
            public Int32 NumRects;
            /// <summary>
            /// Inlined as eight consecutive BINKRECT values of 16 bytes each, 128 bytes in all,
            /// rather than as a pointer. When the struct is marshaled to native memory, the managed
            /// array must have exactly eight elements.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8, ArraySubType = UnmanagedType.Struct)]
            public BINKRECT[] FrameRects;
            public uint FileOffset;
            public uint Highest1SecRate;
            public uint Highest1SecFrame;
            public IntPtr FrameBuffers;
            public IntPtr MaskPlane;
            public IntPtr AsyncMaskPlane;
            public IntPtr InUseMaskPlane;
            public IntPtr LastMaskPlane;
            public IntPtr next_bink;
            public IntPtr compframe;
            public IntPtr trackindexes;
            public uint MaskPitch;
            public uint MaskLength;
            public uint LargestFrameSize;
            public uint InternalFrames;
            /// <summary>
            /// Two Int32 values stored inline. As with FrameRects, the array length must match
            /// SizeConst when marshaling to native memory.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2, ArraySubType = UnmanagedType.I4)]
            public Int32[] async_in_progress;
            public Int32 Paused;
            public uint skippedlastblit;
            public uint soundon;
            public uint videoon;
            public uint needio;
            public uint compframesize;
            public uint compframekey;
            public uint playingtracks;
            public uint changepercent;
            public Int32 closing;
            /// <summary>
            /// bunp and bio below are embedded structs laid out in place, not pointers, so their
            /// full sizes count toward every field offset after them.
            /// </summary>
            public BUNDLEPOINTERS bunp;
            public IntPtr bsnd;
            public IntPtr frameoffsets;
            public IntPtr binkaudiomem;
            public uint bink_unique;
            public Int32 in_bink_list;
            public uint decompwidth;
            public uint decompheight;
            public IntPtr tracksizes;
            public IntPtr tracktypes;
            public IntPtr trackIDs;
            public IntPtr preloadptr;
            public Int32 simulate;
            public Int32 adjustsim;
            public uint compframeoffset;
            public uint compframenum;
            public BINKIO bio;
            /// <summary>
            /// Each mutex field is an inline 128-character buffer, which is 128 bytes under the
            /// default ANSI struct marshaling. A longer string is cut to 127 characters plus the
            /// terminating zero.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string pri_io_mutex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string io_mutex;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
            public string snd_mutex;
            public IntPtr ioptr;
            public IntPtr rtframetimes;
            public IntPtr rtadecomptimes;
            public IntPtr rtvdecomptimes;
            public IntPtr rtblittimes;
            public IntPtr rtreadtimes;
            public IntPtr rtidlereadtimes;
            public IntPtr rtthreadreadtimes;
            public uint runtimeframes;
            public Int32 rtindex;
            public uint iosize;
            public uint numrects;
            public uint playedframes;
            public uint firstframetime;
            public uint totalmem;
            public uint soundskips;
            public uint startblittime;
            public uint startsynctime;
            public uint startsyncframe;
            public uint twoframestime;
            public uint slowestframetime;
            public uint slowestframe;
            public uint slowest2frametime;
            public uint slowest2frame;
            public uint timevdecomp;
            public uint timeadecomp;
            public uint timeblit;
            public uint timeopen;
            public uint fileframerate;
            public uint fileframeratediv;
            public uint lastblitflags;
            public uint lastdecompframe;
            public uint lastfinisheddoframe;
            public uint lastresynctime;
            public uint doresync;
            public uint skipped_status_this_frame;
            public uint very_delayed;
            public uint skippedblits;
            public uint skipped_in_a_row;
            public uint paused_sync_diff;
            public uint last_time_almost_empty;
            public Int32 allkeys;
            public uint lastfileread;
            public uint marker;
            public IntPtr alloccompframe;
            public IntPtr allocatedframebuffers;
            public uint limit_speakers;
        }
        public struct BINKBUFFER {
            public uint Width;
            public uint Height;
            public uint WindowWidth;
            public uint WindowHeight;
            public uint SurfaceType;
            public IntPtr Buffer;
            public Int32 BufferPitch;
            public Int32 ClientOffsetX;
            public Int32 ClientOffsetY;
            public uint ScreenWidth;
            public uint ScreenHeight;
            public uint ScreenDepth;
            public uint ExtraWindowWidth;
            public uint ExtraWindowHeight;
            public uint ScaleFlags;
            public uint StretchWidth;
            public uint StretchHeight;
            public Int32 surface;
            public IntPtr ddsurface;
            public IntPtr ddclipper;
            public Int32 destx;
            public Int32 desty;
            public Int32 wndx;
            public Int32 wndy;
            public IntPtr wnd;
            public Int32 minimized;
            public Int32 ddoverlay;
            public Int32 ddoffscreen;
            public Int32 lastovershow;
            public Int32 issoftcur;
            public uint cursorcount;
            public IntPtr buffertop;
            public uint type;
            public Int32 noclipping;
            public Int32 loadeddd;
            public Int32 loadedwin;
            public IntPtr dibh;
            public IntPtr dibbuffer;
            public Int32 dibpitch;
            public IntPtr dibinfo;
            public IntPtr dibdc;
            public IntPtr diboldbitmap;
        }
        /// <summary>
        /// These are the callback shapes for the BINKIO slots. Each ref BINKIO argument is
        /// marshaled as a copy, because BINKIO contains delegate and array fields, and the copy is
        /// written back to native memory when the callback returns.
        /// </summary>
        public delegate void BINKCBFLIPENDIAN(IntPtr ptr, uint size);
        public delegate void BINKCBIDLE(ref BINKIO Bnkio);
        public delegate uint BINKCBLOCKEDADD(ref uint ptr, Int32 amt);
        public delegate void BINKCBRESUME(ref BINKIO Bnkio);
        public delegate void BINKCBSIMULATE(ref BINKIO Bnkio, uint amt, uint timer);
        public delegate void BINKCBSUSPEND(ref BINKIO Bnkio);
        public delegate uint BINKCBTIMER();
        public delegate Int32 BINKCBTRYSUSPEND(ref BINKIO Bnkio);
        /// <summary>
        /// Blittable, with Frame1 and Frame2 embedded as inline plane sets rather than pointers.
        /// Passed by ref, the native side works on the caller's own struct during the call.
        /// </summary>
        public struct BINKFRAMEBUFFERS {
            public Int32 TotalFrames;
            public uint YABufferWidth;
            public uint YABufferHeight;
            public uint cRcBBufferWidth;
            public uint cRcBBufferHeight;
            public uint FrameNum;
            public BINKFRAMEPLANESET Frame1;
            public BINKFRAMEPLANESET Frame2;
        }
        public struct BINKFRAMEPLANESET {
            public BINKPLANE YPlane;
            public BINKPLANE cRPlane;
            public BINKPLANE cBPlane;
            public BINKPLANE APlane;
        }
        /// <summary>
        /// Eleven uint fields with no padding, 44 bytes. Marshal.SizeOf gives the same size in
        /// 32-bit and 64-bit processes because the struct holds no pointers.
        /// </summary>
        public struct BINKHDR {
            public uint Marker;
            public uint Size;
            public uint Frames;
            public uint LargestFrameSize;
            public uint InternalFrames;
            public uint Width;
            public uint Height;
            public uint FrameRate;
            public uint FrameRateDiv;
            public uint Flags;
            public uint NumTracks;
        }
        /// <summary>
        /// The first seven fields are delegates, each marshaled as a function pointer, followed by
        /// callback slots typed as raw IntPtr. To place a managed callback in one of those IntPtr
        /// slots, convert a BINKCB* delegate with Marshal.GetFunctionPointerForDelegate and keep
        /// that delegate referenced.
        /// </summary>
        public struct BINKIO {
            public BINKIOREADHEADER ReadHeader;
            public BINKIOREADFRAME ReadFrame;
            public BINKIOGETBUFFERSIZE GetBufferSize;
            public BINKIOSETINFO SetInfo;
            public BINKIOIDLE Idle;
            public BINKIOCLOSE Close;
            public BINKIOBGCONTROL BGControl;
            public IntPtr bink;
            public IntPtr suspend_callback;
            public IntPtr try_suspend_callback;
            public IntPtr resume_callback;
            public IntPtr idle_on_callback;
            public IntPtr simulate_callback;
            public IntPtr timer_callback;
            public IntPtr flipendian_callback;
            public IntPtr lockedadd_callback;
            public uint ReadError;
            public uint DoingARead;
            public uint BytesRead;
            public uint Working;
            public uint TotalTime;
            public uint ForegroundTime;
            public uint IdleTime;
            public uint ThreadTime;
            public uint BufSize;
            public uint BufHighUsed;
            public uint CurBufSize;
            public uint CurBufUsed;
            public uint Suspended;
            /// <summary>
            /// Three uint values stored inline. The array must have exactly three elements when the
            /// struct goes to native memory.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3, ArraySubType = UnmanagedType.U4)]
            public uint[] align;
            public uint iodata;
        }
        public delegate Int32 BINKIOBGCONTROL(ref BINKIO Bnkio, uint Control);
        public delegate void BINKIOCLOSE(ref BINKIO Bnkio);
        public delegate uint BINKIOGETBUFFERSIZE(ref BINKIO Bnkio, uint Size);
        public delegate uint BINKIOIDLE(ref BINKIO Bnkio);
        /// <summary>
        /// The parameters after the BINKIO reference match BinkOpen's key and flags. [In] affects
        /// only marshaling direction and changes nothing for a uint passed by value.
        /// </summary>
        public delegate Int32 BINKIOOPEN(ref BINKIO Bnkio, [In] uint key, uint flags);
        public delegate uint BINKIOREADFRAME(ref BINKIO Bnkio, uint Framenum, Int32 origofs, IntPtr dest, uint size);
        public delegate uint BINKIOREADHEADER(ref BINKIO Bnkio, Int32 Offset, IntPtr Dest, uint Size);
        public delegate void BINKIOSETINFO(ref BINKIO Bnkio, IntPtr Buf, uint Size, uint FileSize, uint simulate);
        /// <summary>
        /// An allocator behind BINKMEMALLOC must return memory the garbage collector does not move,
        /// such as memory from Marshal.AllocHGlobal. The matching BINKMEMFREE must release it
        /// through the same allocator.
        /// </summary>
        public delegate IntPtr BINKMEMALLOC(uint bytes);
        public delegate void BINKMEMFREE(IntPtr ptr);
        /// <summary>
        /// The layout depends on pointer size. In a 32-bit process the fields take 4 + 4 + 4 = 12
        /// bytes. In a 64-bit process Buffer is aligned to 8, giving 4 + 4 padding + 8 + 4 = 20,
        /// rounded up to 24 for the struct's 8-byte alignment.
        /// </summary>
        public struct BINKPLANE {
            public Int32 Allocate;
            public IntPtr Buffer;
            public uint BufferPitch;
        }
        /// <summary>
        /// Fourteen uint fields, 56 bytes, blittable. BinkGetRealtime writes into the caller's
        /// struct through the ref.
        /// </summary>
        public struct BINKREALTIME {
            public uint FrameNum;
            public uint FrameRate;
            public uint FrameRateDiv;
            public uint Frames;
            public uint FramesTime;
            public uint FramesVideoDecompTime;
            public uint FramesAudioDecompTime;
            public uint FramesReadTime;
            public uint FramesIdleReadTime;
            public uint FramesThreadReadTime;
            public uint FramesBlitTime;
            public uint ReadBufferSize;
            public uint ReadBufferUsed;
            public uint FramesDataRate;
        }
        /// <summary>
        /// Four Int32 fields, 16 bytes with no padding. Eight of them make up BINK.FrameRects.
        /// </summary>
        public struct BINKRECT {
            public Int32 Left;
            public Int32 Top;
            public Int32 Width;
            public Int32 Height;
        }
        /// <summary>
        /// The delegate, string and inline-buffer fields make this struct non-blittable. Every ref
        /// BINKSND passed to the BINKSND* callbacks is therefore a marshaled copy that is written
        /// back when the callback returns.
        /// </summary>
        public struct BINKSND {
            [MarshalAs(UnmanagedType.LPStr)]
            public string sndwritepos;
            public uint audiodecompsize;
            public uint sndbufsize;
            [MarshalAs(UnmanagedType.LPStr)]
            public string sndbuf;
            [MarshalAs(UnmanagedType.LPStr)]
            public string sndend;
            public uint sndcomp;
            [MarshalAs(UnmanagedType.LPStr)]
            public string sndreadpos;
            public uint orig_freq;
            public uint freq;
            public Int32 bits;
            public Int32 chans;
            public Int32 BestSizeIn16;
            public uint BestSizeMask;
            public Int32 OnOff;
            public uint Latency;
            public uint VideoScale;
            public uint sndendframe;
            public uint sndpad;
            public Int32 sndprime;
            public Int32 ThreadServiceType;
            public uint SoundDroppedOut;
            public uint sndconvert8;
            /// <summary>
            /// An inline 256-character buffer, 256 bytes under ANSI marshaling. A longer string is
            /// cut to 255 characters plus the terminator.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string snddata;
            public uint align;
            public BINKSNDREADY Ready;
            public BINKSNDLOCK Lock;
            public BINKSNDUNLOCK Unlock;
            public BINKSNDVOLUME Volume;
            public BINKSNDPAN Pan;
            public BINKSNDPAUSE Pause;
            public BINKSNDONOFF SetOnOff;
            public BINKSNDCLOSE Close;
            public BINKSNDSPKOUTVOLS SpeakerVols;
        }
        public delegate void BINKSNDCLOSE(ref BINKSND BnkSnd);
        public delegate Int32 BINKSNDLOCK(ref BINKSND BnkSnd, ref IntPtr addr, ref uint len);
        public delegate Int32 BINKSNDONOFF(ref BINKSND BnkSnd, Int32 status);
        public delegate Int32 BINKSNDOPEN(ref BINKSND BnkSnd, uint freq, Int32 bits, Int32 chans, uint flags, IntPtr bink);
        public delegate void BINKSNDPAN(ref BINKSND BnkSnd, Int32 pan);
        public delegate Int32 BINKSNDPAUSE(ref BINKSND BnkSnd, Int32 status);
        public delegate Int32 BINKSNDREADY(ref BINKSND BnkSnd);
        public delegate void BINKSNDSPKOUTVOLS(ref BINKSND BnkSnd, ref float volumes, uint total);
        public delegate BINKSNDOPEN BINKSNDSYSOPEN(uint param);
        public delegate Int32 BINKSNDUNLOCK(ref BINKSND BnkSnd, uint filled);
        public delegate void BINKSNDVOLUME(ref BINKSND BnkSnd, Int32 volume);
        /// <summary>
        /// Thirty-one uint fields, 124 bytes, blittable. A ref argument must be definitely assigned
        /// in C#, so declare it as new BINKSUMMARY() before passing it to BinkGetSummary.
        /// </summary>
        public struct BINKSUMMARY {
            public uint Width;
            public uint Height;
            public uint TotalTime;
            public uint FileFrameRate;
            public uint FileFrameRateDiv;
            public uint FrameRate;
            public uint FrameRateDiv;
            public uint TotalOpenTime;
            public uint TotalFrames;
            public uint TotalPlayedFrames;
            public uint SkippedFrames;
            public uint SkippedBlits;
            public uint SoundSkips;
            public uint TotalBlitTime;
            public uint TotalReadTime;
            public uint TotalVideoDecompTime;
            public uint TotalAudioDecompTime;
            public uint TotalIdleReadTime;
            public uint TotalBackReadTime;
            public uint TotalReadSpeed;
            public uint SlowestFrameTime;
            public uint Slowest2FrameTime;
            public uint SlowestFrameNum;
            public uint Slowest2FrameNum;
            public uint AverageDataRate;
            public uint AverageFrameSize;
            public uint HighestMemAmount;
            public uint TotalIOMemory;
            public uint HighestIOUsed;
            public uint Highest1SecRate;
            public uint Highest1SecFrame;
        }
        public delegate uint BINKTIMERREAD();
        /// <summary>
        /// Blittable, so the ref overloads pass its address directly. Its size depends on pointer
        /// size: 16 + 4 + 4 + 4 = 28 bytes in a 32-bit process, and 16 + 8 + 4 + 4 = 32 bytes in a
        /// 64-bit process.
        /// </summary>
        public struct BINKTRACK {
            public uint Frequency;
            public uint Bits;
            public uint Channels;
            public uint MaxSize;
            public IntPtr bink;
            public uint sndcomp;
            public Int32 trackindex;
        }
        /// <summary>
        /// UserOpen is a delegate, which makes this struct non-blittable, so BinkOpenWithOptions
        /// receives a marshaled copy. A null UserOpen marshals as a null function pointer.
        /// ForceRate, ForceRateDiv, IOBufferSize and Simulate are signed here, while the matching
        /// global setters take UInt32.
        /// </summary>
        public struct BINK_OPEN_OPTIONS {
            public uint FileOffset;
            public Int32 ForceRate;
            public Int32 ForceRateDiv;
            public Int32 IOBufferSize;
            public Int32 Simulate;
            public uint TotTracks;
            /// <summary>
            /// A raw pointer to caller-allocated memory that holds the TotTracks entries, kept
            /// valid by the caller through the open call.
            /// </summary>
            public IntPtr TrackNums;
            public BINKIOOPEN UserOpen;
        }
        /// <summary>
        /// Nine IntPtr fields embedded inline in BINK: 36 bytes in a 32-bit process and 72 in a
        /// 64-bit one.
        /// </summary>
        public struct BUNDLEPOINTERS {
            public IntPtr typeptr;
            public IntPtr type16ptr;
            public IntPtr colorptr;
            public IntPtr bits2ptr;
            public IntPtr motionXptr;
            public IntPtr motionYptr;
            public IntPtr dctptr;
            public IntPtr mdctptr;
            public IntPtr patptr;
        }
        /// <summary>
        /// Matches the five arguments that RR_ASSERT_ALWAYS passes to the handler: the site's
        /// Ignored flag by reference, then file, line, function name and message. The strings are
        /// marshaled as ANSI pointers. RR_ASSERT_ALWAYS breaks when the handler returns nonzero, so
        /// a handler returning 0 reports the failure without stopping.
        /// </summary>
        public delegate Int32 fp_rrDisplayAssertion(ref Int32 Ignored, [In, MarshalAs(UnmanagedType.LPStr)] string fileName, Int32 line, [In, MarshalAs(UnmanagedType.LPStr)] string function, [In, MarshalAs(UnmanagedType.LPStr)] string message);
    }
}
