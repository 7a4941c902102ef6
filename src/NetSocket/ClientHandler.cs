/*
 * Manages one client connection to a game server, from connecting and logging in through sending
 * requests to handing incoming messages to subscribers. Connect with credentials stores the login
 * data and installs OnConnectEvt as the connected handler, then builds a Connection and wires its
 * callbacks. When the Connection reports success, connect_Callback marks the client connected and
 * fires the handler, which sends the login request and starts a 2000 ms heartbeat loop. Outgoing
 * requests pass through Send, which checks the connected flag, reports tutorial and purchase
 * events, holds back map changes until map resources are loaded, then serializes, optionally
 * encrypts and writes. Incoming type data, full type data and RPC data are decoded by
 * MessageHandler.Handler and passed, with the raw payload, to the subscriber delegates.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Cross;
using LuaInterface;
using NetSocket.Request;
using LitJson;

namespace NetSocket
{
    /// <summary>
    /// Holds the Connection plus two state flags: _IsConnecting is set when a connection attempt
    /// starts, and _IsConnected is set when the Connection reports success. Both flags are cleared
    /// on error or when no Connection exists. The public delegate properties are the only way
    /// incoming data and connection events leave this class.
    /// </summary>
    public class ClientHandler
    {
        /// <summary>
        /// Clears all three flags; _firstbool's field initializer of true is overwritten to false
        /// here.
        /// </summary>
        public ClientHandler()
        {
		    _IsConnecting = false;
		    _IsConnected = false;
		    _firstbool = false;
			
		}
        /// <summary>
        /// Only sets IsEncrypt; both Send overloads choose whether to encrypt by checking that the
        /// encrypt field is non-null, not by reading this flag.
        /// </summary>
        public void EnableEncrypt(bool flag) { IsEncrypt = flag; }
        /// <summary>
        /// Runs on garbage collection and calls Disconnect(true), which closes any live Connection
        /// and leaves needReConnect set to true.
        /// </summary>
        ~ClientHandler() { Disconnect(true); }

        #region Public properties

        /// <summary>
        /// Whether the socket is connected
        /// </summary>
        public bool IsConnected {get {return _IsConnected;}}

        /// <summary>
        /// The credential overload of Connect overwrites this with OnConnectEvt, so any handler
        /// assigned before that call is replaced.
        /// </summary>
        public OnClientConnected onClientConnected
        {
            get { return _onClientConnected; }
            set { _onClientConnected = value; }
        }
        public OnClientDataWrite onClientDataWrite
        {
            get { return _onClientDataWrite; }
            set{ _onClientDataWrite = value; }
        }
        /// <summary>
        /// Receives the payload without its command byte, the command id, and the request object
        /// decoded from that payload.
        /// </summary>
        public OnClientRevcRpcData OnClientReceiveRpcData
        {
            get { return _onClientReceiveRpcData; }
            set { _onClientReceiveRpcData = value; }
        }
        /// <summary>
        /// Receives the whole incoming dictionary together with the request decoded from only its
        /// first entry.
        /// </summary>
        public OnClientRevcTypeData OnClientReceiveTypeData
        {
            get { return _onClientReceiveTypeData; }
            set { _onClientReceiveTypeData = value; }
        }
        /// <summary>
        /// Same contract as the type-data handler, but fed from the full-type-data channel.
        /// </summary>
        public OnClientRevcFullTypeData OnClientReceiveFullTypeData
        {
            get { return _onClientReceiveFullTypeData; }
            set { _onClientReceiveFullTypeData = value; }
        }

        /// <summary>
        /// Invoked through discountCallback when the Connection reports a disconnect; no connection
        /// flags are changed on that path.
        /// </summary>
        public DisConnectionDelegate onClientDisconnect
        {
            get{return _onClientDisconnect;}
            set{_onClientDisconnect = value;}
        }
        /// <summary>
        /// Attempts to establish a connection to a remote host.
        /// </summary>
        public void Connect(string ip, int port,string token, uint uid, int clnt = 0)
        {
            // Event handlers
            onClientConnected = new OnClientConnected(OnConnectEvt);
            // Kept so OnConnectEvt can build the login request after the socket is up.
            _token = token;
            _uid = uid;
            _clnt = clnt;

			// The endpoint is stored so ReCnnect can reopen the same address and port.
			_ip = ip;
			_port = port;
            // The two-argument overload may return early without doing anything if a connection
            // already exists or an attempt is running; the handler and credentials above are
            // replaced either way.
            Connect(ip, port);
		}

        /// <summary>
        /// Reached through CallClientConnected. Because connect_Callback sets _IsConnected just
        /// before notifying, the else branch runs only when the handler fires while the flag is
        /// false, for example when CallClientConnected is invoked directly.
        /// </summary>
        private void OnConnectEvt()
        {
            if(IsConnected)
            {
                c2s_ask_login req = new c2s_ask_login();
				// Caps the token at 64 characters, so a 70-character token keeps its first 64. The
				// trimmed value is stored back, which means later logins send the same shortened
				// token.
				if(_token.Length > 64)
				{
					_token = _token.Substring(0,64);
				}
                req.token = _token;
                req.clnt = _clnt;
                req.uid = _uid;
				// OS and device both receive GetMoblieSystem; MAC receives GetMoblieIDFA.
				req.OS = MobileInfo.GetMoblieSystem;
				req.MAC = MobileInfo.GetMoblieIDFA;
				req.device = MobileInfo.GetMoblieSystem;
				// The Connection's recon marker is used only once: it is copied into this request
				// and reset to 0, so only the first login after a reconnect carries recon = 1.
				if( _csocket != null && _csocket.recon == 1)
				{
					req.recon = 1;
					_csocket.recon = 0;
				}


                // This call passes Send's connected check because this branch requires
                // IsConnected.
                Send(req);
                // When reChose is set and a CharacterBuilder exists, this clears the login flag
                // and re-enters character selection. reChose is reset so the re-entry happens once
                // per request.
                if (CharacterBuilder.instance != null && reChose)
                {
                    SystemManager.instance.isLogin = false;
                    reChose = false;
                    CharacterBuilder.instance.OnClickEnter(true);
                }
                // The heartbeat loop is registered only if the timer does not already hold it, so
                // repeated successful connects do not stack duplicate 2000 ms loops.
                if(!APP.Instance.timer.hasTimer(_csocket.HeartBeat))
                    APP.Instance.timer.doLoop(2000, _csocket.HeartBeat);
            }
            else
            {
			    // Sets needReConnect first, because ReCnnect does nothing unless it is true.
			    needReConnect = true;
                ReCnnect();
            }
        }

        /// <summary>
        /// Starts an attempt only when neither flag is set; a new Connection is created and its
        /// callbacks are wired before Connect is called on it.
        /// </summary>
        public void Connect(string ip, int port)
        {
            // With no Connection, the flags are reset so a stale _IsConnecting from an earlier
            // attempt cannot block this one. Disconnect nulls the Connection, so this reset is
            // what clears _IsConnecting after a session ends; connect_Callback never clears it.
            if(_csocket == null)
            {
                _IsConnecting = false;
                _IsConnected = false;
                _firstbool = false;
			}
            if(_IsConnected)
            {
                var message = "Already Connected";
                DebugTrace.Log(message);
                return;
            }

            if(_IsConnecting)
            {
                var message = "A connection attempt is already running";
                DebugTrace.Log(message);
                return;
            }
            
            // The key from any previous session is discarded before a new one starts.
            EncriptKey = null;
            // Check the arguments
            if(ip == null || ip.Length == 0) throw new ArgumentException("Invalid connection host/address");
            if(port < 0 || port > 65535)     throw new ArgumentException("Invalid connection port");
            
            // Stays true until error_Callback or a later reset; a successful connect leaves it
            // true.
            _IsConnecting = true;

            // Create the tcp client object and set callbacks
            _csocket = new Connection();
            // Each callback routes a Connection event into the matching handler of this class, and
            // from there to the public delegates.
            _csocket.OnConnect = new ConnectionDelegate(connect_Callback);
            _csocket.OnTypeDataReceive = new OnTypeDataDelegate(revc_type_data);
            _csocket.OnFullTypeDataReceive = new OnFullTypeDataDelegate(revc_Full_type_data);
            _csocket.OnRpcDataReceive = new OnRpcDataDelegate(revc_rpc_data);
            _csocket.OnDataWrite = new OnDataWriteDelegate(send_Callback);
            _csocket.OnError = new OnErrorDelegate(error_Callback);
            _csocket.OnDisconnect = new DisConnectionDelegate(discountCallback);
            // The first attempt passes 0 as the third argument, while ReCnnect passes 1 by
            // default.
            _csocket.Connect(ip, port,0);
        }

        /// <summary>
        /// Reopens the current Connection to the stored _ip and _port with the given type instead
        /// of building a new one, and only when needReConnect is true.
        /// </summary>
        public void ReCnnect(int type = 1)        {

			if(needReConnect)_csocket.Connect(_ip, _port,type);
        }
        /// <summary>
        /// Only forwards the event to onClientDisconnect.
        /// </summary>
        public void discountCallback()        {
		   CallClientDisconnect();
        }			

        /// <summary>
        /// Logs the error and clears all flags, so a later Connect call is not rejected as already
        /// connecting or connected.
        /// </summary>
        public void error_Callback(string err)        {
            DebugTrace.Log(err);  
            _IsConnecting = false;
            _IsConnected = false;
            _firstbool = false;
        }

        /// <summary>
        /// Passed as the completion callback to CheckLandResIsLoadComplete. It sends the stored
        /// request again and then clears the slot. Only one deferred request is held, so a second
        /// map request made before the callback fires replaces the first.
        /// </summary>
        public void DelaySend()
        {
            if(delayirequest != null)
            {
                Send(delayirequest);
                delayirequest = null;
            }
        }

        /// <summary>
        /// Order matters: the connected check comes first, then tutorial reporting, chat filtering,
        /// map-load deferral, and finally the write; the purchase report happens only after a
        /// successful write. A request sent while disconnected is logged and dropped, with nothing
        /// queued.
        /// </summary>
        public void Send(Iclient_requst irequest)        {
            if(!_IsConnected)
            {
                DebugTrace.Log("connect error "  +  irequest);
               return;
            }
            // Each listed mission id reports a fixed tutorial label through the analytics plugin,
            // and unlisted ids report nothing. 565 and 570 share one label, as do 20051 and 20055.
            if (irequest is c2s_comit_mis)
            {
                c2s_comit_mis c = irequest as c2s_comit_mis;
                switch (c.misid)
                {
                    case 30:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_01");
                        break;
                    case 20090:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_03");
                        break;
                    case 190:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_04");
                        break;
                    case 310:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_05");
                        break;
                    case 330:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_06");
                        break;
                    case 430:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_07");
                        break;
                    case 522:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_08");
                        break;
                    case 565:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_09");
                        break;
                    case 570:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_09");
                        break;
                    case 20051:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_11");
                        break;
                    case 20055:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_11");
                        break;
                    case 29070:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_12");
                        break;
                    case 20011:
                        IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("tutorial_13");
                        break;
                }
            }

            if(irequest is c2s_chat_msg)
            {
                c2s_chat_msg send = irequest as c2s_chat_msg;
                // The message text is replaced by the ShieldString result on the request object
                // itself before serialization.
                send.msg = SystemManager.database.ShieldString(send.msg);
                irequest = send;
            }
            // The request is stored before the check so DelaySend can resend it. If the map's
            // resources are not yet loaded, Send returns and DelaySend resends when loading
            // completes. If the check returns true, the request falls through and is written now.
            if (irequest is c2s_goto_map) {
                delayirequest = irequest;
                c2s_goto_map join_lvl = irequest as c2s_goto_map;
                if (!LoadConfigManager.Instance.CheckLandResIsLoadComplete(
                    (int)join_lvl.map_id, DelaySend))
                {
                    return;
                }
            }
            else if (irequest is c2s_begin_change_map) {
                delayirequest = irequest;
                c2s_begin_change_map change_lvl = irequest as c2s_begin_change_map;
                if (!LoadConfigManager.Instance.CheckLandResIsLoadComplete(
                    (int)change_lvl.gto, DelaySend))
                {
                    return;
                }
            }
            else if (irequest is c2s_create_lvl) {
                delayirequest = irequest;
                c2s_create_lvl create_lvl = irequest as c2s_create_lvl;
                var data = LoadConfigManager.svrLevelConfig.get_level_data(create_lvl.ltpid);
                if (data != null && data.ContainsKey("map")
                     && !LoadConfigManager.Instance.CheckLandResIsLoadComplete(
                    data["map"][0]["id"]._int, DelaySend))
                {
                    return;
                }
            }
            try
            {
                // Serializes the request, and when an encrypt instance is set, encrypts the bytes
                // with seed 0 before writing.
                byte[] buff = irequest.writebyte();
                if(encrypt!=null)
                {
                    buff = encrypt.Encrypt(0, buff);
                }
                _csocket.Write(buff);
                // Purchases are reported to Adbrix once written: a report that throws (a missing
                // item_type key) is logged and the purchase still goes out.
                if (irequest is c2s_buy_item)
                {
                    c2s_buy_item item = irequest as c2s_buy_item;
                    AdbrixData(item.tpid);
                }
            }
            catch (Exception ex)
            {
                var log = ex.Message + ex.StackTrace;
                Debug.Log(log);
            }
        }
        /// <summary>
        /// For each of a fixed set of config keys, loads that key's id list and reports a retention
        /// event, named with the key, for every entry equal to msgId. All keys are checked, so an
        /// id that appears in several lists, or appears twice in one list, is reported once per
        /// match. The config is re-read on every purchase.
        /// </summary>
        private void AdbrixData(uint msgId)
        {
            List<int> list = new List<int>();
            // The comparison promotes the uint and the int to long, so a negative configured id
            // can never match a purchase id.
            list = IGAworksAdbrix("item_type1_vip");
            for (int i = 0; i < list.Count; i++)               {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_vip");
                }
	        }
            list = null; list = IGAworksAdbrix("item_type1_panda");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_panda");
                }
            }
            list = null; list = IGAworksAdbrix("item_type1_beast12");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_beast12");
                }
            }
            list = null; list = IGAworksAdbrix("item_type1_beast");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_beast");
                }
            }
            list = null; list = IGAworksAdbrix("item_type1_firesea");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_firesea");
                }
            }
            list = null; list = IGAworksAdbrix("item_type1_defense");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_defense");
                }
            }
            list = null; list = IGAworksAdbrix("item_type1_face3");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_face3");
                }
            }
            list = null; list = IGAworksAdbrix("item_type1_ghost2");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_ghost2");
                }
            }
            list = null; list = IGAworksAdbrix("item_type1_ringluxury");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_ringluxury");
                }
            }
            list = null; list = IGAworksAdbrix("item_type1_ringplatinum");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_ringplatinum");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_stone");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_stone");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_stoneclear");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_stoneclear");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_scrolltrain");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_scrolltrain");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_memo");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_memo");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_water15");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_water15");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_diacoupon100");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_diacoupon100");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_potionbest");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_potionbest");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_energyspecial");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_energyspecial");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_energyhigh");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_energyhigh");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_potion");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_potion");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_energymid");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_energymid");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_non");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_non");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_scrolldungeon");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_scrolldungeon");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_speaker");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_speaker");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_scrollre");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_scrollre");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_guildx");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_guildx");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_marry");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_marry");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_rose1");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_rose1");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_rose");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_rose");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_life");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_life");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_scroll2000");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_scroll2000");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_scroll4000");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_scroll4000");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_scrolloff");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_scrolloff");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_scroll2000");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_scroll2000");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_memo");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_memo");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_scroll40000");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_scroll40000");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_scroll4000");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_scroll4000");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_scrollfaith20");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_scrollfaith20");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_scrollfaith2");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_scrollfaith2");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_water15");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_water15");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_scrolldungeon");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_scrolldungeon");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_beast");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_beast");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_firesea");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_firesea");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_potionbest");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_potionbest");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_potionmake");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_potionmake");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_potion");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_potion");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_energyspecial");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_energyspecial");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_energyhigh");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_energyhigh");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_energymid");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_energymid");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_non");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_non");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_scrollre");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_scrollre");
                }
            }
            list = null; list = IGAworksAdbrix("item_type3_ringgold");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type3_ringgold");
                }
            }
            // These keys are checked after the type3 group; order has no effect on the result
            // because each list is matched on its own.
            list = null; list = IGAworksAdbrix("item_type1_raccoon");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_raccoon");
                }
            }
            list = null; list = IGAworksAdbrix("item_type1_dnagrow");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_dnagrow");
                }
            }
            list = null; list = IGAworksAdbrix("item_type1_seal");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type1_seal");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_exp");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_exp");
                }
            }
            list = null; list = IGAworksAdbrix("item_type2_costume");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_costume");
                }
            }
            // This is the last key checked; any exception from a config lookup stops the remaining
            // checks and ends up in Send's catch.
            list = null; list = IGAworksAdbrix("item_type2_bag");
            for (int i = 0; i < list.Count; i++) {
                if (msgId == list[i])
                {
                    IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("item_type2_bag");
                }
            }
        }
        /// <summary>
        /// Reads a general-config string such as "101,102,103" and returns [101, 102, 103].
        /// </summary>
        private List<int> IGAworksAdbrix(string key)
        {
            // Splits the configured string on commas and parses each piece with int.Parse, which
            // accepts surrounding whitespace, so "101, 102" yields [101, 102]. A non-numeric piece
            // throws FormatException, which propagates to the caller.
            string[] str = LoadConfigManager.clientGeneralConfig.GetCommonConf(key)._str.Split(',');
            List<int> list = new List<int>();
            for (int i = 0; i < str.Length; i++)
            {
                list.Add(int.Parse(str[i]));
            }
            return list;
        }
        
        /// <summary>
        /// Returns the same array it was given and ignores seed; neither Send overload calls it,
        /// since both use the encrypt field instead.
        /// </summary>
        public byte[] Encrypt(int seed, byte[] data)        {
            byte[] send = data;
            return send;
        }

        /// <summary>
        /// A raw-bytes path with the same connected check and seed-0 encryption as Send, but no
        /// chat filtering, map deferral or analytics. A marker line is logged on each call.
        /// </summary>
        public void Send(byte[] msg)        {
            if(!_IsConnected)
            {
                DebugTrace.Log("n connect error");
                return;
            }
            
            try
            { 
					
					DebugTrace.Log("msg_send_o");

                    if(encrypt!=null)
                    {
                        msg= encrypt.Encrypt(0, msg);
                    }
                    _csocket.Write(msg);
                }
                catch(Exception ex)
                { 
                    var log =  ex.Message + ex.StackTrace;
                    Debug.Log(log);
                }
        }
        
        /// <summary>
        /// Writes one byte per character, keeping only the low 8 bits, so 'A' (65) becomes 65 and
        /// U+20AC becomes 0xAC. Unlike both Send overloads, these bytes are never encrypted.
        /// </summary>
        public void SendText(string text)        {
            if(!_IsConnected)
            {
                var message = "You are not connected. Request cannot be send: ";
                Debug.Log(message);
                return;
            }
			
            try
			{
				byte[] message = new byte[text.Length];
				for(int i = 0; i < text.Length; i++)
                    message[i] = (byte)text[i];
                
                _csocket.Write(message);
			}
            catch(Exception ex)
			{
                var log = ex.Message + ex.StackTrace;
                Debug.Log(log);
			}
        }
        

        /// <summary>
        /// Returns true when no Connection exists, that is, before the first Connect and after
        /// Disconnect.
        /// </summary>
        public bool isSocekInit()
        {
            return _csocket == null;
        }

        /// <summary>
        /// Clears the key and the connected flag, closes the Connection, records whether a
        /// reconnect should follow, and drops the reference. Dropping it makes the next Connect
        /// build a fresh Connection and reset the flags.
        /// </summary>
        public void Disconnect(bool needReConnect = true)
        {
            EncriptKey = null;
            _IsConnected = false;
            if(_csocket!=null)
                _csocket.Disconnect();
			this.needReConnect = needReConnect;
            _csocket = null;
        }
        
        /// <summary>
        /// used to tell whether auto recon if dead
        /// </summary>
        public bool needReConnect = true;
        
        /// <summary>
        /// Public, and trimmed in place to 64 characters by OnConnectEvt when the login request is
        /// sent.
        /// </summary>
        public string _token = string.Empty;
      
        /// <summary>
        /// Each Call helper invokes its subscriber only if one is assigned, so unhandled events are
        /// silently dropped.
        /// </summary>
        private void CallClientRevcTypeData(
            Dictionary<uint, Variant> data,Iclient_requst icr)
        {
            if(OnClientReceiveTypeData != null)
            {    
				OnClientReceiveTypeData(data,icr);
            }
        }

        private void CallClientRevcFullTypeData(
            Dictionary<uint, Variant> data, Iclient_requst icr)
        {
            if (OnClientReceiveFullTypeData != null)
            {
                OnClientReceiveFullTypeData(data, icr);
            }
        }

        private void CallClientRevcRpcData(BitsArray data, uint cmd_id,  Iclient_requst icr)
        {
            if(OnClientReceiveRpcData != null)
            {
                OnClientReceiveRpcData(data, cmd_id, icr);
            }
        }

        /// <summary>
        /// The first byte is the command id and the remaining bytes are the payload, so data [7, a,
        /// b] gives command 7 with payload [a, b]. Handler decodes the payload into a request
        /// object, and the subscriber receives the same BitsArray. Errors are logged and rethrown
        /// to the Connection.
        /// </summary>
        private void revc_rpc_data(byte[] data)        {
			
            
			try
			{
				MsgStream msg = new MsgStream();

				byte cmd_id = 0;
                uint uCmdId = 0;
                msg.Read(data, ref cmd_id);
                uCmdId = Convert.ToUInt32(cmd_id);
                BitsArray ba = new BitsArray();
                byte[] writebyte = new byte[data.Length - 1];
                Buffer.BlockCopy(data, 1, writebyte, 0, data.Length-1);
                ba.set_byte_ary(writebyte);

                Iclient_requst icr = MessageHandler.Handler(ba, uCmdId,(ushort)EnetCmdType.ENET_TYPE_RPCDATA);
				CallClientRevcRpcData(ba, uCmdId, icr);

            }
            catch(Exception ex)
            {
				DebugTrace.Log("handleRPCDataError:" + ex);
                throw;
            }
        }
        /// <summary>
        /// A null or empty dictionary is ignored. Otherwise only the first entry in enumeration
        /// order is decoded, the loop breaks after one pass, and the subscriber receives the whole
        /// dictionary. Errors are logged and rethrown.
        /// </summary>
        private void revc_Full_type_data(Dictionary<uint, Variant> dict)
        {
            if(dict != null && dict.Count > 0)
            {
                try
                {
                    using (var enumerator = dict.GetEnumerator()) // fetch the first element, whatever it is
                    {
                        while (enumerator.MoveNext())
                        {
                            KeyValuePair<uint, Variant> var = enumerator.Current;
                            Iclient_requst icr = MessageHandler.Handler(var.Value, var.Key,
                                (ushort)EnetCmdType.ENET_TYPE_FULLTDATA);
                 
                            CallClientRevcFullTypeData(dict, icr);
                            break;
                        }

                    }
                }
                catch(Exception ex)
                {
					DebugTrace.Log("handleTypeDataError:" + ex); 
                    throw;
                }
            }
        }
        /// <summary>
        /// Same single-entry decode as the full-type-data handler, tagged with ENET_TYPE_TDATA so
        /// Handler treats the entry as ordinary type data.
        /// </summary>
        private void revc_type_data(Dictionary<uint, Variant> dict)        {
            if(dict != null && dict.Count > 0)
            {
                try
                {
					using (var enumerator = dict.GetEnumerator()) // fetch the first element, whatever it is
					{
						while(enumerator.MoveNext())
						{
							KeyValuePair<uint,Variant> var = enumerator.Current;
							Iclient_requst icr = MessageHandler.Handler(var.Value,var.Key,
                                                                         (ushort)EnetCmdType.ENET_TYPE_TDATA);

							
							 CallClientRevcTypeData(dict, icr); 

							 break;			
						}
					}
			     }
                 catch(Exception ex)
                {
					DebugTrace.Log("handleTypeDataError:" + ex); 
                	throw;
                }
            }
        }
        /// <summary>
        /// The flag is set before subscribers are notified, so OnConnectEvt's IsConnected check and
        /// its login Send both see the client as connected.
        /// </summary>
        private void connect_Callback()        {
            _IsConnected = true;
            CallClientConnected();
        }

        /// <summary>
        /// Forwards each buffer the Connection reports as written to onClientDataWrite.
        /// </summary>
        private void send_Callback(byte[] buf)        {
            CallClientDataWrite(buf);
        }
        private void CallClientDataWrite(byte[] buff)
        {
            if(onClientDataWrite != null)
            {
                onClientDataWrite(buff);
            }
        }

        /// <summary>
        /// Public, so calling it directly runs whatever connected handler is installed, including
        /// OnConnectEvt, without any socket event.
        /// </summary>
        public void CallClientConnected()
        {
            if(onClientConnected != null)
            {
                onClientConnected();
            }
        }

		private void CallClientDisconnect()
        {
            if(onClientDisconnect != null)
            {
                onClientDisconnect();
            }
        }

        /// <summary>
        /// Multiplies servertime by 1000 and subtracts the local timer value; servertime 1000 with
        /// getTime 999500 stores 500. The field is static, so the value is shared across all
        /// Connection instances.
        /// </summary>
        public void SetServerTimeDiff(long servertime)
        {
            Connection.server_tm_diff_s = servertime * 1000L - APP.Instance.timer.getTime();
        }

        /// <summary>
        /// Returns -1 when no Connection exists; otherwise returns the Connection's own serverPing.
        /// </summary>
        public int Ping
        {
            get
            {
                if(_csocket != null)
                    return _csocket.serverPing;
                return -1;
            }
        }

        #endregion
		
		#region Private properties
        /// <summary>
        /// Null before the first Connect and after Disconnect; many members dereference it without
        /// a check.
        /// </summary>
        Connection _csocket;

        bool   _IsConnected;
        bool   _IsConnecting;
        private OnClientDataWrite		_onClientDataWrite;
        private OnClientRevcRpcData       _onClientReceiveRpcData;
        private OnClientRevcTypeData      _onClientReceiveTypeData;
        private OnClientRevcFullTypeData _onClientReceiveFullTypeData;
        private OnClientConnected		_onClientConnected;
        private DisConnectionDelegate    _onClientDisconnect;
        /// <summary>
        /// When encrypt is non-null, both Send overloads pass outgoing bytes through it with seed
        /// 0.
        /// </summary>
        public Crypt encrypt,decrypt;
        bool IsEncrypt;
        /// <summary>
        /// Set to null at the start of every Connect attempt and on Disconnect.
        /// </summary>
        public Byte[] EncriptKey;
		
        bool _threadstart_bool = false;

        bool Is_RevEncrypt = true;
		
		/// <summary>
		/// _uid, _clnt and _token are copied into every login request; _ip and _port are the
		/// endpoint that ReCnnect reopens.
		/// </summary>
		public uint _uid;
		public int _clnt;
		public string _ip;
		public int _port;
        /// <summary>
        /// Checked and reset by OnConnectEvt to re-enter character selection once after a login.
        /// </summary>
        public bool reChose = false;
        public System.Action EnterDo;
		
        /// <summary>
        /// Reset to false by the constructor, by the null-Connection path of Connect, and by
        /// error_Callback.
        /// </summary>
        bool _firstbool = true;

        Package p = new Package();
        /// <summary>
        /// Holds the single map-related request that is waiting for resources; DelaySend sends it
        /// and clears it.
        /// </summary>
        Iclient_requst delayirequest = null;

        #endregion
    }// class ClientHandler
}//namespace NetSocket
