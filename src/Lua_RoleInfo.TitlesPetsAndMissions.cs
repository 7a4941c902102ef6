public partial class Lua_RoleInfo : SLua.LuaObject {
    /// <summary>
    /// Setter bound to Lua for the state field. It takes the RoleInfo from Lua stack slot 1 and an
    /// integer from slot 2, stores the integer, and reports one result back. The static signature,
    /// which takes only the Lua state pointer, together with the callback attribute, lets native
    /// Lua code call it directly, including on ahead-of-time compiled platforms.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_state(System.IntPtr l) {
        // The locals are declared before the try so that result is visible at the single return
        // after either the success path or the catch path.
        RoleInfo o;
        int v;
        int result;
        try {
            // checkSelf yields the instance the Lua call was made on. The cast throws
            // InvalidCastException when that object is not a RoleInfo, and the catch below turns
            // this into a Lua error so no exception reaches native code.
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            // Slot 2 is the first argument after self. checkType converts the Lua value to an int,
            // and if that fails it throws before the field is touched, which leaves the object
            // unchanged.
            SLua.LuaObject.checkType(l, 2, out v);
            // The field is written only after both the self lookup and the argument conversion
            // have succeeded, so a bad call never leaves a partial write.
            o.state = v;
            // For setters this true is the only value handed back. It tells the Lua side that the
            // assignment completed.
            SLua.LuaObject.pushValue(l, true);
            // The return value tells Lua how many values at the top of the stack are results. Here
            // 1 covers just the success flag.
            result = 1;
        }
        catch (System.Exception arg) {
            // Whatever threw inside the try, whether the cast, the conversion or the assignment,
            // is handed to SLua's error helper. The count that helper returns becomes this
            // function's result count.
            result = SLua.LuaObject.error(l, arg);
        }
        // Both branches set result, so this return always gives Lua a result count.
        return result;
    }

    /// <summary>
    /// Getter bound to Lua for spirit. It returns two results, a true status flag and then the
    /// field value, so a Lua caller receives (true, spirit).
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_spirit(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            // The flag is pushed before the value, so it sits lower on the stack and reaches Lua
            // as the first of the two results.
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.spirit);
            // 2 matches the two pushes above. If the count were 1, Lua would see only the value
            // and lose the flag.
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for spirit with the same read-convert-assign sequence as set_state. An integer
    /// from slot 2 replaces the field and a single true is returned.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_spirit(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            // No comparison with maxSpirit is made here, so Lua may store any int, whatever its
            // relation to maxSpirit.
            o.spirit = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for maxSpirit that returns (true, maxSpirit). It follows the two-result pattern
    /// shared by every getter in this class.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_maxSpirit(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.maxSpirit);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for maxSpirit. It is written independently of spirit, so the two values can be
    /// set in either order and neither setter adjusts the other.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_maxSpirit(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.maxSpirit = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for worldTitle. It pushes the success flag and then the stored string as the two
    /// results.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_worldTitle(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.worldTitle);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for worldTitle. It reads slot 2 through the string overload of checkType and
    /// stores the result as the new title.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_worldTitle(System.IntPtr l) {
        RoleInfo o;
        string v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            // The string overload of checkType is chosen because v is declared as string, and a
            // conversion failure here is routed to the catch.
            SLua.LuaObject.checkType(l, 2, out v);
            o.worldTitle = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for selfTitle, returning (true, selfTitle) on success. On failure it returns the
    /// result count of the error helper.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_selfTitle(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.selfTitle);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for selfTitle. It takes a string argument in slot 2 and gives a single true back.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_selfTitle(System.IntPtr l) {
        RoleInfo o;
        string v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.selfTitle = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for joblvl. The integer is pushed after the status flag, for two results in
    /// total.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_joblvl(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.joblvl);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for joblvl. The integer from slot 2 overwrites the field with no range check in
    /// this method.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_joblvl(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.joblvl = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for max_exp_, exposing the field under the same name to scripts with the
    /// flag-then-value result pair.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_max_exp_(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.max_exp_);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for max_exp_. It takes an int argument and returns only the success flag.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_max_exp_(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.max_exp_ = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for transferLevel. The ushort field is pushed to Lua as the second result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_transferLevel(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.transferLevel);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for transferLevel. Because v is a ushort, the ushort overload of checkType is
    /// used, so this path only ever stores values from 0 to 65535.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_transferLevel(System.IntPtr l) {
        RoleInfo o;
        ushort v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.transferLevel = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for eidolonLevel, following the two-result convention with the flag first.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_eidolonLevel(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.eidolonLevel);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for eidolonLevel. It assigns the int from slot 2 and does not touch eidolonExp.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_eidolonLevel(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.eidolonLevel = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for eidolonExp, returning (true, eidolonExp).
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_eidolonExp(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.eidolonExp);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for eidolonExp. It is written independently of eidolonLevel, and nothing in this
    /// method relates the experience value to the level.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_eidolonExp(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.eidolonExp = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for obtainVipItems. The bool field is pushed after the status flag.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_obtainVipItems(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.obtainVipItems);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for obtainVipItems. Slot 2 is read through the bool overload of checkType before
    /// assignment.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_obtainVipItems(System.IntPtr l) {
        RoleInfo o;
        bool v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            // The conversion targets bool because v is declared bool. A slot 2 value that
            // checkType cannot convert throws and is reported through the catch.
            SLua.LuaObject.checkType(l, 2, out v);
            o.obtainVipItems = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for pet_level_. The uint field is pushed as the second result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_pet_level_(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.pet_level_);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for pet_level_. The uint overload of checkType supplies the value, so the stored
    /// level lies between 0 and 4294967295.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_pet_level_(System.IntPtr l) {
        RoleInfo o;
        uint v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.pet_level_ = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for pet_exp_. It returns two results: the flag, then the experience value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_pet_exp_(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.pet_exp_);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for pet_exp_. Unlike pet_level_, this field takes an int, so negative values can
    /// be stored through this path.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_pet_exp_(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.pet_exp_ = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for pet, returning (true, pet).
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_pet(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.pet);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for pet. The int from slot 2 is assigned and a single true is returned.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_pet(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.pet = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for devil, using the same flag-then-value result pair.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_devil(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.devil);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for devil. It reads an int argument and assigns it once the self lookup has
    /// succeeded.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_devil(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.devil = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for teamStatus, pushed as an integer after the success flag.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_teamStatus(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.teamStatus);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for teamStatus. Any int is accepted, and no set of allowed values is enforced
    /// here.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_teamStatus(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.teamStatus = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for animationIndex, returning (true, animationIndex).
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_animationIndex(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.animationIndex);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for animationIndex. It stores the int from slot 2 without checking it against any
    /// animation list.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_animationIndex(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.animationIndex = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for cur_mission_id. It returns the flag and the current id.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_cur_mission_id(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.cur_mission_id);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for cur_mission_id. It replaces only the id, and cur_mission_step keeps its old
    /// value until set_cur_mission_step is called.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_cur_mission_id(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.cur_mission_id = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for cur_mission_step, pushed after the status flag as the second result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_cur_mission_step(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.cur_mission_step);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for cur_mission_step. It is independent of cur_mission_id, so a script that
    /// changes both needs two separate calls.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_cur_mission_step(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.cur_mission_step = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for camp_sys_type_, returning (true, camp_sys_type_).
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_camp_sys_type_(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.camp_sys_type_);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for camp_sys_type_. The int argument in slot 2 is stored and one result is
    /// reported.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_camp_sys_type_(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.camp_sys_type_ = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for player_monster_type, following the flag-then-value pair.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_player_monster_type(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.player_monster_type);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for player_monster_type. It accepts any int converted from slot 2.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_player_monster_type(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.player_monster_type = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for elf_on. Although the name reads like a switch, the field is an int and is
    /// pushed as a number.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_elf_on(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.elf_on);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for elf_on. It takes an int rather than a bool, so the value from Lua must
    /// convert to a number.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_elf_on(System.IntPtr l) {
        RoleInfo o;
        int v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.elf_on = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for elfDatas. The elfInfo array held in the field is pushed as the second result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_elfDatas(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.elfDatas);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for elfDatas. The generic checkType is used because the target is an array type,
    /// and the field receives whatever array that conversion yields.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_elfDatas(System.IntPtr l) {
        RoleInfo o;
        elfInfo[] v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            // The explicit type argument selects the generic conversion path for elfInfo[]. A slot
            // 2 value that cannot become that array throws and skips the assignment.
            SLua.LuaObject.checkType<elfInfo[]>(l, 2, out v);
            o.elfDatas = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for tech_list_, pushing the uint array after the success flag.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_tech_list_(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.tech_list_);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for tech_list_. Slot 2 is converted through the generic checkType to a uint
    /// array, which replaces the field as a whole.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_tech_list_(System.IntPtr l) {
        RoleInfo o;
        uint[] v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType<uint[]>(l, 2, out v);
            o.tech_list_ = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for undo_data_. The List of msg_data_lst in the field is pushed to Lua as the
    /// second result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_undo_data_(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.undo_data_);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for undo_data_. It replaces the whole list with the one converted from slot 2
    /// rather than adding to the existing entries.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_undo_data_(System.IntPtr l) {
        RoleInfo o;
        System.Collections.Generic.List<msg_data_lst> v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            // A generic List type needs the explicit type argument so that checkType converts slot
            // 2 to List of msg_data_lst.
            SLua.LuaObject.checkType<System.Collections.Generic.List<msg_data_lst>>(l, 2, out v);
            o.undo_data_ = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for _ybcharge, returning (true, _ybcharge) with the field's uint value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get__ybcharge(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o._ybcharge);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for _ybcharge. The uint overload of checkType limits the stored value to 0
    /// through 4294967295.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set__ybcharge(System.IntPtr l) {
        RoleInfo o;
        uint v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o._ybcharge = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for OwnedskilList. It pushes the skilldata array after the flag.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_OwnedskilList(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.OwnedskilList);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for OwnedskilList. The converted skilldata array replaces the field in a single
    /// assignment.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_OwnedskilList(System.IntPtr l) {
        RoleInfo o;
        skilldata[] v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType<skilldata[]>(l, 2, out v);
            o.OwnedskilList = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for clanname, returning the flag and the stored string.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_clanname(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o.clanname);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for clanname. The string read from slot 2 becomes the new value.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set_clanname(System.IntPtr l) {
        RoleInfo o;
        string v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType(l, 2, out v);
            o.clanname = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for _blessStates. The msg_state_par list is pushed as the second result.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get__blessStates(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            SLua.LuaObject.pushValue(l, o._blessStates);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua setter for _blessStates. It assigns the list converted from slot 2, replacing the
    /// previous list as a whole.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int set__blessStates(System.IntPtr l) {
        RoleInfo o;
        System.Collections.Generic.List<msg_state_par> v;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            // The explicit generic argument tells checkType to build a List of msg_state_par from
            // the Lua value. If that fails, the error path runs instead.
            SLua.LuaObject.checkType<System.Collections.Generic.List<msg_state_par>>(l, 2, out v);
            o._blessStates = v;
            SLua.LuaObject.pushValue(l, true);
            result = 1;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        return result;
    }

    /// <summary>
    /// Lua getter for level_. As with the other getters, a successful call gives Lua (true, level_)
    /// and a failure returns the error helper's count.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    public static int get_level_(System.IntPtr l) {
        RoleInfo o;
        int result;
        try {
            o = (RoleInfo)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.pushValue(l, true);
            // The value is pushed only after the flag, so a Lua caller reads the level as the
            // second return value.
            SLua.LuaObject.pushValue(l, o.level_);
            result = 2;
        }
        catch (System.Exception arg) {
            result = SLua.LuaObject.error(l, arg);
        }
        // result holds 2 on success or the error helper's count on failure.
        return result;
    }
}
