#pragma warning disable 1591

namespace AcoSDK
{
    /// <summary>
    /// The runtime treats this interface as a COM interface of the accounting server, not as
    /// managed code. ComImport makes any object cast to it a COM object, so every call crosses into
    /// the server. No InterfaceType attribute is present, so the runtime binds it as dual and
    /// calls through the vtable in declaration order. Moving, inserting or dropping a member shifts
    /// every later slot and sends calls to the wrong native method without any compile error.
    /// </summary>
    [global::System.Runtime.InteropServices.ComImportAttribute()]
    [global::System.Runtime.InteropServices.GuidAttribute("000000E3-0000-000F-1000-000AC0BA1001")]
    public interface ITransaction : IBaseData
    {
        /// <summary>
        /// Takes CardPos by value and returns an int. Without PreserveSig, the runtime treats the
        /// native method as returning an HRESULT, with the int as a trailing out value. A failing
        /// HRESULT is thrown as an exception, so the caller only ever receives the int from a call
        /// that succeeded.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetCard([global::System.Runtime.InteropServices.InAttribute()] int CardPos);


        /// <summary>
        /// Same CardPos-in, int-out shape as GetCard, in the next vtable slot; late-bound callers
        /// reach it through DispId 2 instead. The managed side does no range check on CardPos, so
        /// zero, negative or very large values all reach the server unchanged.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int ReserveCard([global::System.Runtime.InteropServices.InAttribute()] int CardPos);


        /// <summary>
        /// Takes no arguments, so the native slot carries only the out value for the int result.
        /// The interface does not keep the returned number, so a caller that needs it later must
        /// store it itself.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int ReserveCardNumber();


        /// <summary>
        /// Returns an int from the server. As with the other int-returning operations here, any
        /// failure the server reports through its HRESULT arrives as an exception rather than as a
        /// special return value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int AddCard();


        /// <summary>
        /// DispIds jump from 4 on AddCard to 7 here. The gap matters only to late-bound callers,
        /// which look members up by number. Early-bound calls use the slot position, which comes
        /// from where this declaration sits in the list.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int FreeCard();


        /// <summary>
        /// Has the same parameterless, int-returning signature as FreeCard just above. If the two
        /// declarations were swapped, each name would call the other's native method, and nothing
        /// would fail at compile time or at load time.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int FreeCardNumber();


        /// <summary>
        /// Returns void in C#, but the native method still returns an HRESULT. A failure is raised
        /// as an exception, so returning normally is the only success signal a caller gets.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BlankCard();


        /// <summary>
        /// DispId 42 follows 9 with a wide gap. Late-bound callers address this member as 42, while
        /// early-bound callers reach it by its slot directly after BlankCard.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(42)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void BlankKey();


        /// <summary>
        /// FreeIt is a C# bool, which COM interop marshals on interface methods as a two-byte
        /// VARIANT_BOOL, with true sent as -1 and false as 0. Retyping it as int would change the
        /// argument width and what the server reads.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(66)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int ModifyOrder([global::System.Runtime.InteropServices.InAttribute()] int CardPos, [global::System.Runtime.InteropServices.InAttribute()] bool FreeIt);


        /// <summary>
        /// OrderCP is passed by value with In, so the server cannot change the caller's variable
        /// through it. The result comes back only as the int return.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(71)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int OrderToInvoice([global::System.Runtime.InteropServices.InAttribute()] int OrderCP);


        /// <summary>
        /// An int property compiles to two slots, getter first and setter second. Both accessors
        /// repeat DispId 105, so a late-bound get and put reach the same dispatch member and are
        /// told apart by the invoke kind.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(105)]
        int InCurrentDay
        {
            // Each read is its own call into the server and nothing is cached, so reading this
            // inside a loop costs one cross-boundary call per iteration.
            [global::System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // [param: In] targets the setter's implicit value parameter, so the int travels to the
            // server and nothing is copied back.
            [global::System.Runtime.InteropServices.DispIdAttribute(105)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Typed as int rather than bool, so any int can be written, not just 0 and 1. The
        /// interface itself does not narrow the value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(106)]
        int InTransactionActive
        {
            // Getter slot directly after InCurrentDay's setter, which is why moving InCurrentDay
            // would shift this one as well.
            [global::System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setter for DispId 106. The value is written through a separate call from any read,
            // so a read that follows sees whatever the server then reports.
            [global::System.Runtime.InteropServices.DispIdAttribute(106)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Typed as AcoSDK.InvoicingType rather than int, so the value crosses with that type's
        /// layout. The declared type must match the server's parameter, or the server reads the
        /// wrong width.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(109)]
        AcoSDK.InvoicingType InInvoiceType
        {
            // Returns the server's current value typed as AcoSDK.InvoicingType. No conversion or
            // validation happens on the managed side.
            [global::System.Runtime.InteropServices.DispIdAttribute(109)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Any value of AcoSDK.InvoicingType the caller holds is passed through as is.
            [global::System.Runtime.InteropServices.DispIdAttribute(109)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// DispId 110 directly follows 109, and the two slots sit directly after InInvoiceType's
        /// pair, typed as AcoSDK.TransARType.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(110)]
        AcoSDK.TransARType InTransactionType
        {
            // Getter for DispId 110, returning the server's value as AcoSDK.TransARType.
            [global::System.Runtime.InteropServices.DispIdAttribute(110)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setter for DispId 110. The In value is sent one way, to the server.
            [global::System.Runtime.InteropServices.DispIdAttribute(110)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Plain int property at DispId 124; the numbering skips from 110 to 124 with no effect on
        /// slot order.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(124)]
        int InReceivableOffset
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(124)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(124)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// The first of a run of int properties at DispIds 125 through 132. The interface links
        /// none of them to one another or to the string and number properties further down, so
        /// writing one has no managed-side effect on any other.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(125)]
        int InCustomerSupplierCP
        {
            // Returns the int the server currently holds for DispId 125.
            [global::System.Runtime.InteropServices.DispIdAttribute(125)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(125)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Int property at DispId 126. It is declared apart from InInvoicedToNumber, which is a
        /// string at DispId 258, so the two are read and written through unrelated slots.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(126)]
        int InInvoicedToCP
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(126)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(126)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Int property at DispId 127. DispId 128 does not appear, and the next member jumps to
        /// 129.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(127)]
        int InSalesRepCP
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(127)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(127)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Int property at DispId 129, declared directly after InSalesRepCP, so its two slots
        /// follow that pair.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(129)]
        int InTaxGroupCP
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(129)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(129)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Int property at DispId 130. Compare InShippingNumber near the end, a separate int
        /// property at DispId 261.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(130)]
        int InShippingCP
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(130)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(130)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Int property at DispId 131. InTerritoryNumber, declared later at DispId 262, is a
        /// separate member with its own slots.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(131)]
        int InTerritoryCP
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(131)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(131)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Int property at DispId 132. The same value can also be passed to OrderToInvoice as its
        /// OrderCP argument, but the interface does not connect the two.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(132)]
        int InOrderCP
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(132)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(132)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Declared as int, so the caller writes an int value rather than a bool. Any int is
        /// accepted on the managed side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(133)]
        int InDepositIsPresent
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(133)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(133)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// DateTime crosses COM interop as an OLE Automation DATE, a double in which the whole part
        /// counts days and the fraction is the time of day, so 12:00 becomes .5. DateTimeKind is
        /// not carried, so a UTC value and a local value with the same clock reading arrive the
        /// same.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(136)]
        System.DateTime InDate
        {
            // The returned DATE is turned into a DateTime with an unspecified Kind. Code that
            // compares it with a UTC value has to decide the zone itself.
            [global::System.Runtime.InteropServices.DispIdAttribute(136)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Only the date and clock reading of the DateTime reach the server, not its Kind.
            [global::System.Runtime.InteropServices.DispIdAttribute(136)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// A string property marshaled as BSTR in both directions. The getter's BSTR is converted
        /// into a new managed string and the native copy is released by the marshaller. The setter
        /// builds a BSTR that lasts for the call. A null string crosses as a null BSTR, not as an
        /// empty one.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(139)]
        string InInvoiceNumber
        {
            // The return: target puts BStr on the getter's result. It must agree with the setter's
            // param: target below, or the two directions would use different string layouts.
            [global::System.Runtime.InteropServices.DispIdAttribute(139)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The param: targets apply to the implicit value parameter. In sends the string one
            // way, and BStr sets its native form.
            [global::System.Runtime.InteropServices.DispIdAttribute(139)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 140, marshaled as BSTR the same way as InInvoiceNumber.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(140)]
        string InAssociatedOrder
        {
            // Reads a fresh BSTR from the server on each access and returns it as a new managed
            // string.
            [global::System.Runtime.InteropServices.DispIdAttribute(140)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(140)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// A double property, so amounts are binary floating point. For example, 0.1 + 0.2 reads
        /// back as 0.30000000000000004, so comparing a total with == against a decimal literal can
        /// fail by a tiny margin.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(142)]
        double InTransactionTotal
        {
            // Returns the server's double. No rounding is applied on the managed side.
            [global::System.Runtime.InteropServices.DispIdAttribute(142)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // The double is passed as is. Any rounding to currency precision has to happen before
            // this call or inside the server.
            [global::System.Runtime.InteropServices.DispIdAttribute(142)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// String property at DispId 146. The numbering skips 143 to 145, which matters only for
        /// dispatch lookups.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(146)]
        string InDescription
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(146)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // Builds a BSTR from the caller's string for the duration of the call.
            [global::System.Runtime.InteropServices.DispIdAttribute(146)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 147, sitting between InDescription and InName in slot order.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(147)]
        string InReference
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(147)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(147)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 148. The block from here to InPostalCode runs through DispIds
        /// 148 to 152 in declaration order.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(148)]
        string InName
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(148)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(148)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 149, with two slots directly after InName's pair.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(149)]
        string InCareOf
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(149)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(149)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 150. Each accessor call transfers the whole string, so a long
        /// value is copied across on every read and every write.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(150)]
        string InAddress
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(150)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(150)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 151, marshaled as BSTR like its neighbours.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(151)]
        string InCity
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(151)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(151)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 152. This is the last of the block before the phone-number
        /// indexer at 155.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(152)]
        string InPostalCode
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(152)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(152)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// IndexerName makes this indexer's compiled accessors get_InPhoneNumber and
        /// set_InPhoneNumber, so C# callers write obj[index] while the metadata names match the
        /// server's indexed property. C# allows only one indexer name per type, so the other
        /// indexed properties below are declared as explicit get_/set_ methods.
        /// </summary>
        [global::System.Runtime.CompilerServices.IndexerNameAttribute("InPhoneNumber")]
        [global::System.Runtime.InteropServices.DispIdAttribute(155)]
        string this[[global::System.Runtime.InteropServices.InAttribute()] AcoSDK.PhoneType Index]
        {
            // Takes an AcoSDK.PhoneType index and returns a new managed string built from the
            // server's BSTR.
            [global::System.Runtime.InteropServices.DispIdAttribute(155)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The setter receives the index first and the value last. The param: targets here
            // apply to the value, and the index keeps its own In attribute.
            [global::System.Runtime.InteropServices.DispIdAttribute(155)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 157. It starts a block, through InShipPostalCode, that runs
        /// parallel to the block at 148 to 152 but uses separate DispIds and slots.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(157)]
        string InShipName
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(157)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(157)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 158, with no link on the managed side to InCareOf at 149.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(158)]
        string InShipCareOf
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(158)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(158)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 159, whose two slots follow InShipCareOf's pair.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(159)]
        string InShipAddress
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(159)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(159)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 160, marshaled as BSTR in both directions.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(160)]
        string InShipCity
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(160)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(160)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// String property at DispId 161. It is the last plain property before the explicit
        /// accessor pair for the ship phone numbers.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(161)]
        string InShipPostalCode
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(161)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(161)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// Because InPhoneNumber already holds the type's indexer name, this indexed property is
        /// spelled out as a getter method plus the setter below, both at DispId 164. SpecialName
        /// marks them as accessor-named methods. Each takes one vtable slot, in declaration order.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(164)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_InShipPhoneNumber([global::System.Runtime.InteropServices.InAttribute()] AcoSDK.PhoneType Index);


        /// <summary>
        /// Index comes first and Value last, matching how a native indexed property put orders its
        /// arguments. Value is marshaled as BSTR, and both arguments are In.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(164)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_InShipPhoneNumber([global::System.Runtime.InteropServices.InAttribute()] AcoSDK.PhoneType Index, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);


        /// <summary>
        /// Int property at DispId 169. It is separate from InProjectNumber, a string at DispId 264,
        /// and from the per-line ILProjectCP accessors.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(169)]
        int InProjectCP
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(169)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(169)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// String property at DispId 170, the last header property before the per-line accessor
        /// pairs begin.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(170)]
        string InTermDescription
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(170)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(170)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// IndexLine picks the entry and goes to the server unchecked. Nothing on the managed side
        /// compares it with TANumLines or any other count.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(224)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_LPOldPosition([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// IndexLine and Value are both ints, so swapped arguments still compile and write the
        /// wrong entry. For example, set_LPOldPosition(7, 2) targets entry 7 with value 2, not
        /// entry 2 with value 7.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(224)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_LPOldPosition([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Getter at DispId 225 with the same one-index shape as get_LPOldPosition. It occupies the
        /// slot right after set_LPOldPosition.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(225)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_LPNewPosition([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 225. Value follows IndexLine, as with every setter in this group.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(225)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_LPNewPosition([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Returns an int for the given IndexLine. It is a separate member from get_ILKeepBO at
        /// DispId 386, with its own slot.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(226)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_LPKeepBO([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 226. It writes one int for one IndexLine per call, so updating many
        /// entries costs one cross-boundary call each.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(226)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_LPKeepBO([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// An int property at DispId 227, declared after the LP accessors. The interface does not
        /// tie its value to the IndexLine arguments those accessors accept.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(227)]
        int TANumLines
        {
            // Returns the server's current int for DispId 227.
            [global::System.Runtime.InteropServices.DispIdAttribute(227)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Writes an int to DispId 227. Any int, including zero or negative values, is passed
            // on without a check.
            [global::System.Runtime.InteropServices.DispIdAttribute(227)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Int property at DispId 228. It is the last plain property before the IL accessor pairs,
        /// whose DispIds jump to 357.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(228)]
        int TANumPositions
        {
            [global::System.Runtime.InteropServices.DispIdAttribute(228)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(228)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Begins the IL accessor pairs. DispIds jump from 228 to 357, but slot order still follows
        /// declaration order alone.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(357)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILStatus([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 357, taking IndexLine and then an int Value, both passed by value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(357)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILStatus([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// One-index int getter at DispId 364. The numbering skips 358 to 363, and that gap does
        /// not reserve any vtable slots.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(364)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILCharterCP([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 364. As with the LP setters, two int arguments mean a swapped call
        /// compiles silently.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(364)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILCharterCP([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Int getter at DispId 365, with the same IndexLine shape as its neighbours.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(365)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILProductGroupCP([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 365, writing one int per IndexLine.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(365)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILProductGroupCP([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Int getter at DispId 366. get_ILProductNumber, declared next, reads a string at DispId
        /// 367 for the same IndexLine through a separate call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(366)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILProductCP([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 366. It has no managed-side effect on the string read by
        /// get_ILProductNumber.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(366)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILProductCP([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Returns a string for the given line, converted from the server's BSTR. A line index with
        /// no value still returns whatever string or null the marshaller builds from the server's
        /// reply.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(367)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_ILProductNumber([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// The string Value is marshaled as BSTR after IndexLine. Because the argument types
        /// differ, putting them in the wrong order at a call site does not compile.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(367)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILProductNumber([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);


        /// <summary>
        /// Int getter at DispId 368. DispId 369 does not appear before the next member.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(368)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILProductItemCP([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 368, with IndexLine first and then the int Value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(368)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILProductItemCP([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Takes two indexes, IndexLine and then Index, and returns a string. Both are ints, so a
        /// call that swaps them compiles and reads a different cell, for example (3, 0) versus (0,
        /// 3).
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(370)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_ILProductItemDescriptor([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Index);


        /// <summary>
        /// Three arguments in order: IndexLine, Index, then the BSTR-marshaled Value. Only the
        /// value's type protects against swapping, and the two indexes can still be swapped
        /// unnoticed.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(370)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILProductItemDescriptor([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Index, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);


        /// <summary>
        /// Int getter at DispId 372, per line. It is separate from the header InProjectCP property
        /// at 169.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(372)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILProjectCP([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 372, writing an int for one IndexLine.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(372)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILProjectCP([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Returns a string for the line at DispId 373, converted from a BSTR on each call.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(373)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_ILProjectNumber([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 373. The string is marshaled as BSTR and only lasts for the call on
        /// the native side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(373)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILProjectNumber([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);


        /// <summary>
        /// Returns AcoSDK.InvoicingLineType for the given line. The declared return type must match
        /// the server's, or the value would be read with the wrong layout.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(374)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        AcoSDK.InvoicingLineType get_ILType([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 374, taking the line index and then an AcoSDK.InvoicingLineType value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(374)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILType([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] AcoSDK.InvoicingLineType Value);


        /// <summary>
        /// Int getter at DispId 375. It returns a separate value from the IndexLine argument used
        /// to ask for it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(375)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILLineNumber([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 375. The first int picks the entry and the second is the value
        /// written.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(375)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILLineNumber([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Returns a string at DispId 376 for the given line, unrelated on the managed side to the
        /// header InDescription at 146.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(376)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
        string get_ILDescription([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 376, with IndexLine before the BSTR-marshaled string.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(376)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILDescription([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] [global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)] string Value);


        /// <summary>
        /// Returns a double, so fractional quantities such as 2.5 cross without rounding on the
        /// managed side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(377)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        double get_ILInvoicedQty([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 377. The double is passed as is, and nothing here recomputes other
        /// line values from it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(377)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILInvoicedQty([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] double Value);


        /// <summary>
        /// Double getter at DispId 378. It is a separate value from get_ILInvoicedQty, even though
        /// both use the same IndexLine.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(378)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        double get_ILOrderedQty([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 378, writing a double for one line.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(378)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILOrderedQty([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] double Value);


        /// <summary>
        /// Double getter at DispId 379, read per line with no caching.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(379)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        double get_ILPriceBeforeDiscount([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 379. The price is sent as a binary double, so a value like 19.99
        /// reaches the server as the nearest double, not as an exact decimal.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(379)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILPriceBeforeDiscount([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] double Value);


        /// <summary>
        /// Declared as int, so only whole percentages cross this signature. A 12.5 held as a double
        /// needs an explicit cast at the call site, which truncates toward zero to 12.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(380)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILDiscountPercent([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 380, taking IndexLine and then an int Value. Fractional percentages
        /// cannot be passed through it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(380)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILDiscountPercent([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Double getter at DispId 382. The numbering skips 381.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(382)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        double get_ILSellingPrice([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 382. It writes only this one value; the interface derives nothing else
        /// from it.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(382)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILSellingPrice([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] double Value);


        /// <summary>
        /// Double getter at DispId 383. The interface computes nothing, so this returns whatever
        /// the server holds rather than a product of quantity and price worked out here.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(383)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        double get_ILTotalAmount([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 383, writing a double for one line. Nothing on the managed side checks
        /// it against the line's quantity or price.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(383)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILTotalAmount([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] double Value);


        /// <summary>
        /// Int getter at DispId 386, per line. It is a separate member from get_LPKeepBO at 226.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(386)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILKeepBO([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 386, with two int arguments in the order IndexLine and then Value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(386)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILKeepBO([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Takes IndexLine and then Index and returns an int. Like ILDiscountPercent, a rate here
        /// is a whole number, so 7.5 needs a cast that yields 7.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(390)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILTaxLineRate([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Index);


        /// <summary>
        /// Three int arguments in order, IndexLine, Index and Value. Any swap among them compiles,
        /// so a call site must keep this order exactly.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(390)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILTaxLineRate([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Index, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Double getter with two indexes at DispId 395, read cell by cell through one call each.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(395)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        double get_ILUnitTaxAmount([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Index);


        /// <summary>
        /// Setter for DispId 395. IndexLine and Index are ints and the Value is a double, so only
        /// the value position is checked by the compiler.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(395)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILUnitTaxAmount([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Index, [global::System.Runtime.InteropServices.InAttribute()] double Value);


        /// <summary>
        /// DispId 258 comes after 395 in the declaration order. Early-bound slots follow this
        /// textual order rather than the DispIds, so this property's slots come after
        /// set_ILUnitTaxAmount.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(258)]
        string InInvoicedToNumber
        {
            // Returns a new managed string from the server's BSTR for DispId 258.
            [global::System.Runtime.InteropServices.DispIdAttribute(258)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // Setter for DispId 258. The BSTR is built from the caller's string for the call.
            [global::System.Runtime.InteropServices.DispIdAttribute(258)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// An int property, while InProjectNumber below is a string. Each declared type must match
        /// the server's, so retyping one of them changes what the native side receives.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(261)]
        int InShippingNumber
        {
            // Returns the int for DispId 261, a member separate from InShippingCP at 130.
            [global::System.Runtime.InteropServices.DispIdAttribute(261)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Writes an int to DispId 261 without any check on the managed side.
            [global::System.Runtime.InteropServices.DispIdAttribute(261)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Int property at DispId 262, with slots right after InShippingNumber's pair.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(262)]
        int InTerritoryNumber
        {
            // Getter for DispId 262.
            [global::System.Runtime.InteropServices.DispIdAttribute(262)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            [global::System.Runtime.InteropServices.DispIdAttribute(262)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// String property at DispId 264, marshaled as BSTR, next to the int-typed InShippingNumber
        /// and InTerritoryNumber.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(264)]
        string InProjectNumber
        {
            // Each read returns a new managed string built from the server's BSTR.
            [global::System.Runtime.InteropServices.DispIdAttribute(264)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // The setter's string crosses as BSTR, and a null string crosses as a null BSTR.
            [global::System.Runtime.InteropServices.DispIdAttribute(264)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// One-index int getter at DispId 274. It is declared after the header properties but keeps
        /// the same get_/set_ pair form as the other IL accessors.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(274)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        int get_ILProductGroupNumber([global::System.Runtime.InteropServices.InAttribute()] int IndexLine);


        /// <summary>
        /// Setter for DispId 274, with IndexLine and then the int Value.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(274)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [global::System.Runtime.CompilerServices.SpecialNameAttribute()]
        void set_ILProductGroupNumber([global::System.Runtime.InteropServices.InAttribute()] int IndexLine, [global::System.Runtime.InteropServices.InAttribute()] int Value);


        /// <summary>
        /// Declared as int, while InInvoiceType above uses AcoSDK.InvoicingType. A value read from
        /// one is not typed for the other and needs a cast to move between them.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1125)]
        int PKey_InInvoiceType
        {
            // Getter for DispId 1125, returning a plain int.
            [global::System.Runtime.InteropServices.DispIdAttribute(1125)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setter for DispId 1125. Any int is passed through without a check.
            [global::System.Runtime.InteropServices.DispIdAttribute(1125)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// Int property at DispId 1126, one of three members numbered 1125 to 1127 in a row.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1126)]
        int PKey_InReceivable
        {
            // Getter for DispId 1126.
            [global::System.Runtime.InteropServices.DispIdAttribute(1126)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
            // Setter for DispId 1126, sending the int one way to the server.
            [global::System.Runtime.InteropServices.DispIdAttribute(1126)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            set;
        }


        /// <summary>
        /// String property at DispId 1127, separate from InInvoiceNumber at 139, so reading or
        /// writing one does nothing to the other on the managed side.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1127)]
        string PKey_InInvoiceNumber
        {
            // Returns a new managed string converted from the server's BSTR.
            [global::System.Runtime.InteropServices.DispIdAttribute(1127)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [return: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            get;
            // Marshals the caller's string as a BSTR for the call.
            [global::System.Runtime.InteropServices.DispIdAttribute(1127)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            [param: global::System.Runtime.InteropServices.InAttribute()]
            [param: global::System.Runtime.InteropServices.MarshalAsAttribute(global::System.Runtime.InteropServices.UnmanagedType.BStr)]
            set;
        }


        /// <summary>
        /// Only a getter is declared, so this property takes a single vtable slot and assigning to
        /// it in C# does not compile. Being the last member, it shifts no other slot.
        /// </summary>
        [global::System.Runtime.InteropServices.DispIdAttribute(1637)]
        int Var_InvoiceCP
        {
            // Reads the int at DispId 1637 from the server on each access.
            [global::System.Runtime.InteropServices.DispIdAttribute(1637)]
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
            get;
        }

    }
}
