using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Browser;
using System.Text;
using SolneLia.Utilities.Silverlight;
using VkApi.DataTypes;
using System.Runtime.Serialization.Json;
using System.IO;
using System.Reflection;

namespace VkApi
{
    public class VkApi
    {
        private object _syncRoot = new object();
        private const string _callbackName = "translator({0})";

        private long _currentRequestID = 1;
        private long _appId;
        private string _secret;
        private long _viewerID;
        private bool _isTestMode;
        private Dictionary<long, CallbackData> _callbacks = new Dictionary<long, CallbackData>();
        private const string _vkApiUrl = "https://api.vkontakte.ru/api.php?";
        private Parameter[] _defaultParams;

        /// <summary>
        /// This overload creates a client with test mode off.
        /// </summary>
        internal VkApi(VkScriptable vkScriptable, long appID, string secret, long viewerID)
            : this(vkScriptable, appID, secret, viewerID, false)
        {
        }

        /// <summary>
        /// The secret and the viewer ID enter every request signature, so they must match the
        /// application and session that the server expects.
        /// </summary>
        internal VkApi(VkScriptable vkScriptable, long appID, string secret, long viewerID, bool isTestMode)
        {
            _appId = appID;
            _secret = secret;
            _viewerID = viewerID;
            _isTestMode = isTestMode;
            // These pairs are copied into every request and signed along with it. "api_id" is the
            // only per-app value among them.
            List<Parameter> ls = new List<Parameter>(new Parameter[]{ 
                new Parameter("format", "json"),//Формат ответа 
                new Parameter("v", "2.0"),//Версия api. 
                new Parameter("api_id", _appId.ToString()), 
        });


            // test_mode=1 is added only when test mode is enabled, and it is then signed like any
            // other parameter.
            if (_isTestMode)
                ls.Add(new Parameter("test_mode", "1"));
            _defaultParams = ls.ToArray();

            // A single subscription handles replies for every request made by this instance, and
            // dispatch is by request ID.
            vkScriptable.ApiResponse += new ApiResponse_Handler(this.VkScriptable_ApiResponse);
        }

        /// <summary>
        /// Occurs if someone call DirectRequest methon
        /// </summary>
        public event ApiResponse_Handler DirectRequestCallback;

        /// <summary>
        /// Send a request to api server
        /// </summary>
        /// <param name="functionName"></param>
        /// <param name="parameters"></param>
        /// <returns></returns>
        public long DirectRequest(string functionName, Parameter[] parameters)
        {
            // DirectRequest uses ApiCallback<object>, so the response goes through the same
            // reflective path with T = object before the raw JSON is handed to
            // DirectRequestCallback.
            return this.SendRequest(functionName, new ApiCallback<object>(DirectRequestHandler), parameters);
        }

        private long SendRequest(string functionName, Delegate callback)
        {
            // A null parameter array means that only the default pairs, callback and method are
            // sent.
            return SendRequest(functionName, callback, default(Parameter[]));
        }

        private long SendRequest(string functionName, Delegate callback, Parameter[] functionParams)
        {
            return SendRequest(functionName, new CallbackData() { Callback = callback }, functionParams);
        }

        private long SendRequest(string functionName, CallbackData callbackData, Parameter[] functionParams)
        {
            string sig = string.Empty;

            // Request IDs start at 2, because the counter starts at 1 and is incremented before
            // use.
            long requestID = GetRequestID();
            // The callback is registered before the script tag is added, so it is already in the
            // table if the reply arrives. Dictionary.Add throws on a duplicate key, so an ID must
            // not be reused while its request is still pending.
            _callbacks.Add(requestID, callbackData);

            List<Parameter> ls = new List<Parameter>(_defaultParams);

            // Each request names its own JavaScript callback, for example "translator(42)". The
            // reply script calls back with that ID, which is how VkScriptable_ApiResponse finds
            // the matching entry in _callbacks.
            ls.Add(new Parameter("callback", string.Format(_callbackName, requestID)));//Если необходимо, чтобы результат работы старта был возвращен через callback функцию 
            ls.Add(new Parameter("method", functionName));//Название вызываемого метода 

            // Method parameters are merged with the defaults before sorting. A parameter whose
            // name matches a default, such as "v" or "test_mode", replaces it, and a method's own
            // "sig" is left out, because the signature below is appended as the one "sig".
            if (functionParams != null && functionParams.Length > 0)
            {
                ls.RemoveAll(p => Array.Exists(functionParams, f => f.Name == p.Name));
                ls.AddRange(Array.FindAll(functionParams, f => f.Name != "sig"));
            }

            // The pairs are sorted by name before hashing because the signature is computed over
            // the sorted list. The same list is then reused for the URL, so query order and hash
            // order always match. String.Compare is culture-sensitive, so names are expected to
            // stay plain lowercase ASCII.
            ls.Sort(delegate(Parameter x, Parameter y)
            {
                return String.Compare(x.Name, y.Name);
            });

            // The signature input is the viewer ID, then every name=value pair joined with no
            // separator in sorted order, then the secret. For viewer 7 with pairs a=1 and b=2 and
            // secret s, the hashed text is "7a=1b=2s". Any change to the pairs after this line
            // would leave the sent query out of step with the hash.
            sig = _viewerID.ToString() + GetParamsLineForHash(ls) + _secret;

            string sigHashed = MD5.GetMd5String(sig);

            // The URL carries the same sorted pairs, URL-encoded, each followed by "&", so "sig="
            // can be appended directly with no separator. The hash itself comes from the
            // unencoded, trimmed values.
            string fullUrl = _vkApiUrl + GetParamsLineForUri(ls) + "sig=" + sigHashed.Trim();
            // Sending works by adding a script element whose src is the signed URL. The browser
            // fetches and runs the reply, and the reply invokes the named callback. Nothing is
            // returned synchronously, so the result only arrives through VkScriptable_ApiResponse.
            HtmlElement scriptTag = HtmlPage.Document.CreateElement("script");

            scriptTag.SetProperty("type", "text/javascript");
            scriptTag.SetProperty("src", fullUrl);
            // Script tags are appended to the document root and never removed, so each call adds
            // one element to the page.
            HtmlPage.Document.DocumentElement.AppendChild(scriptTag);

            // The caller receives the same ID that will later appear as Response.ResponseID, so it
            // can correlate replies with requests.
            return requestID;
        }		   
        /// <summary>
        /// Produces "name=value&amp;" for each pair, with values URL-encoded. Names are not
        /// encoded.
        /// </summary>
        private string GetParamsLineForUri(List<Parameter> parsList)
        {
            StringBuilder parstr = new StringBuilder("");

            foreach (Parameter param in parsList)
            {
                parstr.Append(param.Name);
                parstr.Append("=");
                // Each value is converted with ToString and trimmed before encoding. A null Value
                // throws here, so callers that add a possibly-null string must check it first.
                parstr.Append(HttpUtility.UrlEncode(param.Value.ToString().Trim()));
                parstr.Append("&");
            }

            return parstr.ToString();
        }

        /// <summary>
        /// Produces "name=value" for each pair with no separator, which is the form the signature
        /// uses.
        /// </summary>
        private string GetParamsLineForHash(List<Parameter> parsList)
        {
            try
            {
                StringBuilder parstr = new StringBuilder("");
                foreach (Parameter param in parsList)
                {

                    parstr.Append(param.Name);
                    parstr.Append("=");
                    // Values are trimmed here as in the URL builder. The hash and the query must
                    // use identical text apart from URL encoding, or the server will reject the
                    // signature.
                    parstr.Append(param.Value.ToString().Trim());
                }
                return parstr.ToString();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        private void VkScriptable_ApiResponse(long requestID, string jsonData)
        {
            // The reply arrives URL-encoded from the script bridge and is decoded before any
            // parsing.
            jsonData = HttpUtility.UrlDecode(jsonData);
            
            //replace function return {} for return null value, outside JSON strings
            jsonData = System.Text.RegularExpressions.Regex.Replace(jsonData, "\"(?:[^\"\\\\]|\\\\.)*\"|\\{\\}", m => m.Value == "{}" ? "null" : m.Value);

            Delegate callback = null;
            object result = null;
            try
            {
                // Looking up an ID that is not in _callbacks throws KeyNotFoundException. It is
                // wrapped by the catch below, and the finally does not remove anything because
                // callback is still null.
                if (_callbacks[requestID].CallbackJsonPreprocess != null)
                {
                    // Per-request preprocessing runs on the decoded JSON before deserialization.
                    // It is used to reshape replies whose layout does not match the target type.
                    jsonData = _callbacks[requestID].CallbackJsonPreprocess(jsonData);
                }

                callback = _callbacks[requestID].Callback;

                // Returning here when there is no callback leaves the entry in _callbacks, because
                // the finally only removes entries that have a callback.
                if (callback == null)
                    return;

                // The result type is recovered from the delegate's generic argument. This only
                // works for generic delegates such as ApiCallback<T>, where tparams[0] is T.
                Type[] tparams = callback.GetType().GetGenericArguments();

                // GetResponse<T> is located by name as a non-public instance method, so renaming
                // it or adding an overload with the same name would break this lookup at run time.
                MethodInfo generic = this.GetType().GetMethod("GetResponse", BindingFlags.NonPublic | BindingFlags.Instance);
                MethodInfo specific = generic.MakeGenericMethod(new Type[]{ tparams[0] });

                // MethodInfo.Invoke wraps any exception from GetResponse in a
                // TargetInvocationException, and the catch below wraps that again.
                result = specific.Invoke(this, new object[] { requestID, jsonData });
                // DynamicInvoke passes the typed Response<T> to the caller's delegate. An
                // exception thrown by the user callback is also reported as "Failed to process API
                // response!".
                callback.DynamicInvoke(new object[] { result });
            }
            catch (Exception ex)
            {
                throw new Exception("Failed to process API response!", ex);
            }
            finally
            {
                // Entries are removed even when parsing or the callback throws, so a failed reply
                // does not leave its ID registered.
                if (callback != null)
                    _callbacks.Remove(requestID);
            }
        }

        /// <summary>
        /// Convert api json response to API.Response object
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="requestID"></param>
        /// <param name="jsonData"></param>
        private Response<T> GetResponse<T>(long requestID, string jsonData)
        {
            try
            {
                // The serializer reads the wrapper RawResponse<T>, which holds either "response"
                // or "error". A reply with neither member yields a Response built from a null
                // payload.
                DataContractJsonSerializer dsJson = new DataContractJsonSerializer(typeof(RawResponse<T>));
                // The JSON string is encoded as UTF-16, which DataContractJsonSerializer detects
                // from the byte stream.
                MemoryStream stream = new MemoryStream(Encoding.Unicode.GetBytes(jsonData));
                RawResponse<T> response = dsJson.ReadObject(stream) as RawResponse<T>;

                // A reply counts as a success only when "error" is absent. The raw JSON is kept in
                // both cases, and DirectRequest relies on it.
                if (response.error == null)
                    return new Response<T>(requestID, response.response, jsonData);
                else
                    return new Response<T>(requestID, response.error, jsonData);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// DirectRequest callers receive the raw JSON and the request ID, not a typed result. The
        /// object-typed deserialization only serves to route the reply.
        /// </summary>
        private void DirectRequestHandler(Response<object> response)
        {
            // When no handler is attached, the reply is dropped silently.
            if (DirectRequestCallback != null)
                DirectRequestCallback(response.ResponseID, response.RawJson);
        }

        private long GetRequestID()
        {
            // The lock keeps concurrent callers from receiving the same ID. Only the counter is
            // guarded; _callbacks itself is changed outside this lock.
            lock (_syncRoot)
            {
                // The wrap to 0 happens at Int64.MaxValue - 10, so the increment below can never
                // overflow. After a wrap the next ID is 1.
                if (_currentRequestID > Int64.MaxValue - 10)
                    _currentRequestID = 0;

                _currentRequestID++;

                return _currentRequestID;
            }
        }

        #region Notes

        /// <summary>
        /// Method for getting note of user
        /// </summary>
        /// <param name="uid">ID of the user whose notes you want list</param>
        /// <param name="nids">Note IDs</param>
        /// <param name="sort">Sort order of notes. Default order</param>
        /// <param name="count">Number of notes</param>
        /// <param name="offset">Offset of note</param>
        /// <param name="callback">Function that will be called after executing current method</param>
        /// <returns>Note array</returns>
        public long Notes_Get(long? uid, long[] nids, int? sort, int? count, int? offset, ApiCallback<Note[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            if (uid.HasValue)
            {
                ls.Add(new Parameter("uid", uid.ToString()));
            }

            // An empty or null nids array leaves the parameter out entirely. The trailing comma is
            // cut afterwards, so {3,7} becomes "3,7".
            if (nids != null && nids.Length > 0)
            {
                string nidsStr = "";

                foreach (long nid in nids)
                    nidsStr += nid.ToString() + ",";

                // The string always ends with a comma at this point, so dropping the last
                // character is always safe inside this branch.
                nidsStr = nidsStr.Remove(nidsStr.Length - 1);

                ls.Add(new Parameter("nids", nidsStr));
            }

            if (sort.HasValue)
            {
                ls.Add(new Parameter("sort", sort.ToString()));
            }

            if (count.HasValue)
            {
                ls.Add(new Parameter("count", count.ToString()));
            }

            if (offset.HasValue)
            {
                ls.Add(new Parameter("offset", offset.ToString()));
            }

            return this.SendRequest("notes.get", callback, ls.ToArray());
        }

        /// <summary>
        /// Method to get note by its ID
        /// </summary>
        /// <param name="nid">Note ID. To obtain this variable, use the docs.notes.get method.</param>
        /// <param name="owner_id">ID of the note owner (current user ID is used by default). For the communities these should contain a "-" sign before the ID number.</param>
        /// <param name="need_wiki">1 - to return a note in the HTML-format. To return document in text format you should not use this parameter (0 is used by default)</param>
        /// <param name="callback">Function that will be called after executing current method.</param>
        /// <returns>Note object or error object</returns>
        public long Notes_GetByID(long nid, long? owner_id, int? need_wiki, ApiCallback<NoteEx> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("nid", nid.ToString()));

            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }

            if (need_wiki.HasValue)
            {
                ls.Add(new Parameter("need_wiki", need_wiki.ToString()));
            }

            return this.SendRequest("notes.getById", callback, ls.ToArray());
        }

        /// <summary>
        /// Notes of user friends
        /// </summary>
        /// <param name="count">Number of returning notes.</param>
        /// <param name="offset">Offset of note.</param>
        /// <param name="callback">Function that will be called after executing current method.</param>
        /// <returns>Note array or error object</returns>
        public long Notes_GetFriendsNotes(int? count, int? offset, ApiCallback<Note[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            if (count.HasValue)
            {
                ls.Add(new Parameter("count", count.ToString()));
            }

            if (offset.HasValue)
            {
                ls.Add(new Parameter("offset", offset.ToString()));
            }

            return this.SendRequest("notes.getFriendsNotes", callback, ls.ToArray());
        }

        /// <summary>
        /// Add a new note from current user
        /// </summary>
        /// <param name="title">Note title</param>
        /// <param name="text">Note text</param>
        /// <param name="privacy">Who can see the note 0 - all users, 1 - only friends, 2 - friends and followers, 3 - current user, 4 - list of friends (separated by comas list_ids). 0 used by default.</param>
        /// <param name="comment_privacy">Who can comment the note 0 - all users, 1 - only friends, 2 - friends and followers, 3 - current user. 0 used by default.</param>
        /// <param name="callback">Function that will be called after executing current method.</param>
        /// <returns>Note ID</returns>
        public long Notes_Add(string title, string text, int? privacy, int? comment_privacy, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("title", title));
            ls.Add(new Parameter("text", text));

            if (privacy.HasValue)
            {
                ls.Add(new Parameter("privacy", privacy.ToString()));
            }

            if (comment_privacy.HasValue)
            {
                ls.Add(new Parameter("comment_privacy", comment_privacy.ToString()));
            }

            return this.SendRequest("notes.add", callback, ls.ToArray());
        }

        /// <summary>
        /// Edit a note from current user
        /// </summary>
        /// <param name="nid">Note ID</param>
        /// <param name="title">Note title</param>
        /// <param name="text">Note text</param>
        /// <param name="privacy">Who can see the note 0 - all users, 1 - only friends, 2 - friends and followers, 3 - current user, 4 - list of friends (separated by comas list_ids). 0 used by default.</param>
        /// <param name="comment_privacy">Who can comment the note 0 - all users, 1 - only friends, 2 - friends and followers, 3 - current user. 0 used by default.</param>
        ///<param name="callback">Function that will be called after executing current method.</param>
        /// <returns>Note ID</returns>
        public long Notes_Edit(long nid, string title, string text, int? privacy, int? comment_privacy, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("nid", nid.ToString()));
            ls.Add(new Parameter("title", title));
            ls.Add(new Parameter("text", text));

            if (privacy.HasValue)
            {
                ls.Add(new Parameter("privacy", privacy.ToString()));
            }

            if (comment_privacy.HasValue)
            {
                ls.Add(new Parameter("comment_privacy", comment_privacy.ToString()));
            }

            return this.SendRequest("notes.edit", callback, ls.ToArray());
        }

        /// <summary>
        /// Delete a note from current user
        /// </summary>
        /// <param name="nid">Note ID.</param>
        /// <param name="callback">Callback result function</param>
        public long Notes_Delete(long nid, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("nid", nid.ToString()));

            return this.SendRequest("notes.delete", callback, ls.ToArray());
        }

        /// <summary>
        /// Add a comment to the note
        /// </summary>
        /// <param name="nid">Note ID.</param>
        /// <param name="owner_id">ID of the note owner (current user ID is used by default). For the communities these should contain a "-" sign before the ID number.</param>
        /// <param name="sort">Comments sort order. Started comments first - "asc", new comments - "desc". Default - "asc".</param>
        /// <param name="count">Number of comments to return.</param>
        /// <param name="offset">Comment offset.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns comment array</returns>
        public long Notes_GetComments(long nid, long? owner_id, int? sort, int? count, int? offset, ApiCallback<CommentEx[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("nid", nid.ToString()));

            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }

            if (sort.HasValue)
            {
                ls.Add(new Parameter("sort", sort.ToString()));
            }

            if (count.HasValue)
            {
                ls.Add(new Parameter("count", count.ToString()));
            }

            if (offset.HasValue)
            {
                ls.Add(new Parameter("offset", offset.ToString()));
            }

            return this.SendRequest("notes.getComments", callback, ls.ToArray());
        }

        /// <summary>
        /// Add a new comment on the note
        /// </summary>
        /// <param name="nid">Note ID.</param>
        /// <param name="owner_id">D of the note owner (current user ID is used by default). For the communities these should contain a "-" sign before the ID number.</param>
        /// <param name="reply_to">ID of a comment the new comment is a reply to.</param>
        /// <param name="message">New comment text.</param>
        /// <param name="callback">Callback result function</param>
        public long Notes_CreateComment(long nid, long? owner_id, long? reply_to, string message, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("nid", nid.ToString()));

            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }

            if (reply_to.HasValue)
            {
                ls.Add(new Parameter("reply_to", reply_to.ToString()));
            }

            ls.Add(new Parameter("message", message));

            return this.SendRequest("notes.createComment", callback, ls.ToArray());
        }

        /// <summary>
        /// Edit a comment on the note
        /// </summary>
        /// <param name="cid">Comment ID.</param>
        /// <param name="owner_id">ID of the note owner (current user ID is used by default). For the communities these should contain a "-" sign before the ID number.</param>
        /// <param name="message">New comment text.</param>
        /// <param name="callback">Callback result function</param>
        public long Notes_EditComment(long cid, long? owner_id, string message, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("cid", cid.ToString()));

            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }

            ls.Add(new Parameter("message", message));

            return this.SendRequest("notes.editComment", callback, ls.ToArray());
        }

        /// <summary>
        /// Delete a comment on the note
        /// </summary>
        /// <param name="cid">Comment ID.</param>
        /// <param name="owner_id">ID of the note owner (current user ID is used by default). For the communities these should contain a "-" sign before the ID number.</param>
        /// <param name="callback">Callback result function</param>
        public long Notes_DeleteComment(long cid, long? owner_id, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("cid", cid.ToString()));

            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }

            return this.SendRequest("notes.deleteComment", callback, ls.ToArray());
        }

        /// <summary>
        /// Restore a comment on the note
        /// </summary>
        /// <param name="cid">Comment ID.</param>
        /// <param name="owner_id">ID of the note owner (current user ID is used by default). For the communities these should contain a "-" sign before the ID number.</param>
        /// <param name="callback">Callback result function</param>
        public long Notes_RestoreComment(long cid, long? owner_id, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("cid", cid.ToString()));

            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }

            return this.SendRequest("notes.restoreComment", callback, ls.ToArray());
        }


        #endregion

        #region Audio

        /// <summary>
        /// Gets a list of audio file.
        /// </summary>
        /// <param name="uid">ID of the user whose audio files you want to get.</param>
        /// <param name="gid">ID of the community whose audio files you want to get.</param>
        /// <param name="aids">Audio recordings IDs. To get the audio file ID, you need to use the audio.get method.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns array of audio objects</returns>
        public long Audio_Get(long? uid, long? gid, long?[] aids, ApiCallback<Audio[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            if (uid.HasValue)
            {
                ls.Add(new Parameter("uid", uid.ToString()));
            }

            if (gid.HasValue)
            {
                ls.Add(new Parameter("gid", gid.ToString()));
            }

            // A non-null but empty aids array leaves aidsStr empty, and Remove(-1) throws here.
            // Each element is converted to int by the foreach, and a null element throws.
            if (aids != null)
            {
                string aidsStr = "";

                foreach (int aid in aids)
                    aidsStr += aid.ToString() + ",";

                // For aids {1,2} the text is "1,2," before this line and "1,2" after it.
                aidsStr = aidsStr.Remove(aidsStr.Length - 1);

                ls.Add(new Parameter("aids", aidsStr));
            }

            return this.SendRequest("audio.get", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns information about audio files by their IDs.
        /// </summary>
        /// <param name="audios">Audio IDs. To get the audio file ID, you need to use the audio.get method.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns array of audio objects</returns>
        public long Audio_GetByID(string audios, ApiCallback<Audio[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            // A null audios value leaves the parameter out. Otherwise the string is sent as given.
            if (audios != null)
            {
                ls.Add(new Parameter("audios", audios));
            }

            return this.SendRequest("audio.getById", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns lyrics text.
        /// </summary>
        /// <param name="lyrics_id">Lyrics IDs. To get the lyrics ID, you need to use the audio.get method.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns array of audio objects</returns>
        public long Audio_GetLyrics(long? lyrics_id, ApiCallback<Lyrics[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            if (lyrics_id.HasValue)
            {
                ls.Add(new Parameter("lyrics_id", lyrics_id.ToString()));
            }

            return this.SendRequest("audio.getLyrics", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns the server address for audio file upload.
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns upload server object(upload_url - audio file upload address)</returns>
        public long Audio_GetUploadServer(ApiCallback<AudioUploadServer> callback)
        {
            return this.SendRequest("audio.getUploadServer", callback);
        }

        /// <summary>
        /// Saves audio files after successful upload.
        /// </summary>
        /// <param name="app_id">ID of the application.</param>
        /// <param name="sig"></param>
        /// <param name="v"></param>
        /// <param name="server"></param>
        /// <param name="audio"></param>
        /// <param name="hash"></param>
        /// <param name="artist">Artist name (response from upload)</param>
        /// <param name="title">Audio file title (response from upload)</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns array of audio objects</returns>
        public long Audio_Save(long app_id, string sig, string v, string server, string audio, string hash, string artist, string title, ApiCallback<Audio[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("app_id", app_id.ToString()));
            // The caller's v replaces the default "v". The caller's sig is left out by SendRequest,
            // which appends the request's own.
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("server", server));
            ls.Add(new Parameter("audio", audio));
            ls.Add(new Parameter("hash", hash));

            // A null artist or title is left out. sig, v, server, audio and hash are required,
            // because each is added unconditionally.
            if (artist != null)
            {
                ls.Add(new Parameter("artist", artist));
            }

            if (title != null)
            {
                ls.Add(new Parameter("title", title));
            }

            return this.SendRequest("audio.save", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns the server address for audio file upload.
        /// </summary>
        /// <param name="q">Query string</param>
        /// <param name="sort">Sort order: 
        /// 1 - by duration;
        /// 2 - by the number of listening;
        /// 3 - by the number of additions.</param>
        /// <param name="lyrics">Should request performer name and track title
        ///0 - no;
        ///1 - yes.</param>
        /// <param name="count">Number of audio files to be listed. Default - 30, maximum value is 200.</param>
        /// <param name="offset">Offset relative to the list beginning</param>
        /// <returns>Returns array of audio objects</returns>
        public long Audio_Search(string q, ApiCallback<Audio[]> callback, bool? sort = default(bool?), bool? lyrics = default(bool?), int? count = default(int?), int? offset = default(int?))
        {
            List<Parameter> ls = new List<Parameter>();
            ls.Add(new Parameter("q", q));

            if (sort.HasValue)
            {
                // true is sent as "1" and false as "0". Note that the server's sort documentation
                // lists values up to 3, which a bool cannot express.
                ls.Add(new Parameter("sort", Convert.ToInt16(sort).ToString()));
            }

            if (lyrics.HasValue)
            {
                // true is sent as "1" and false as "0".
                ls.Add(new Parameter("lyrics", Convert.ToInt16(lyrics).ToString()));
            }

            if (count.HasValue)
            {
                ls.Add(new Parameter("count", count.ToString()));
            }

            if (offset.HasValue)
            {
                ls.Add(new Parameter("offset", offset.ToString()));
            }

            // audio.search returns a count as the first array element, for example
            // {"response":[24,{...},...]}. That count is cut out so that the array parses as
            // Audio[].
            CallbackJsonPreprocess_Handler jsonPreprocessCallback = delegate(string data)
            {
                //if no error then need convert JSON
                if (!data.StartsWith("{\"error"))
                {
                    //remove need firs element in array
                    // {"audio":[ 24,  искать дальше! - remove " 24,"

                    int removeStartIndex = data.IndexOf("[") + 1;
                    // The cut runs from just after the first "[" through the next ",". With
                    // "[24,{" this removes "24,", which leaves "[{". A lone count, as in "[0]",
                    // is cut up to the "]", which leaves "[]".
                    int removeEnd = data.IndexOfAny(new char[] { ',', ']' }, removeStartIndex);
                    int removeLength = removeEnd - removeStartIndex + (data[removeEnd] == ',' ? 1 : 0);

                    data = data.Remove(removeStartIndex, removeLength);
                }

                return data;
            };

            // Both the callback and the preprocessor go into one CallbackData, so the reshaping
            // runs only for this request.
            return this.SendRequest("audio.search",
                new CallbackData()
                {
                    Callback = callback,
                    CallbackJsonPreprocess = jsonPreprocessCallback
                },
                ls.ToArray());
        }
        #endregion

        #region Friends

        /// <summary>
        /// Returns a list of user friend IDs.
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Array of IDs</returns>
        public long Friends_Get(ApiCallback<long[]> callback)
        {
            return this.SendRequest("friends.get", callback);
        }

        /// <summary>
        /// Returns a list of user friends
        /// </summary>
        /// <param name="fields">Profile fields you want to return. You can use hints, nickname, screen_name, sex, bdate (birthdate), city, country, timezone, photo, photo_medium, photo_big, photo_rec, lists, domain</param>
        /// <param name="name_case">Case to return first and last name in. Count used by default (nom).</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>User object</returns>
        public long Friends_Get(ProfileFields[] fields, NameCasesFields name_case, ApiCallback<Friend[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            string strfields = "";

            // All fields except the last are joined with commas, and the last one is appended
            // without a comma. {a,b} becomes "a,b". An empty array throws when indexing
            // fields[-1].
            for (int i = 0; i < fields.Length - 1; i++)
            {
                strfields += fields[i] + ",";
            }

            strfields += fields[fields.Length - 1];

            ls.Add(new Parameter("fields", strfields));
            // The enum name is sent as its ToString text, so the enum member names must match the
            // server's case names.
            ls.Add(new Parameter("name_case", name_case.ToString()));

            return this.SendRequest("friends.get", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns a list of user friends
        /// </summary>
        /// <param name="fields">Profile fields you want to return. You can use hints, nickname, screen_name, sex, bdate (birthdate), city, country, timezone, photo, photo_medium, photo_big, photo_rec, lists, domain </param>
        /// <param name="callback">Callback result function</param>
        /// <returns>User object</returns>
        public long Friends_Get(ProfileFields[] fields, ApiCallback<Friend[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            string strfields = "";

            // Produces the same comma joining as the overload with name_case. fields must hold at
            // least one element.
            for (int i = 0; i < fields.Length - 1; i++)
            {
                strfields += fields[i] + ",";
            }

            strfields += fields[fields.Length - 1];

            ls.Add(new Parameter("fields", strfields));

            return this.SendRequest("friends.get", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns a list of friend IDs who placed the application on their desktops or to the lefthand menu.
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>User number</returns>
        public long Friends_GetAppUsers(ApiCallback<long[]> callback)
        {
            // Passing null parameters sends only the default pairs.
            return this.SendRequest("friends.getAppUsers", callback, null);
        }

        #endregion

        #region App

        /// <summary>
        /// Get an application environment variable defined by the creator.
        /// </summary>
        /// <param name="key">Variable ID</param>
        /// <param name="user_id">User id for a personal variable. Without parameter the variable is shared for all app users.</param>
        /// <param name="session">Session ID.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>user_id - personal variable value</returns>
        public long App_GetVariable(int key, long? user_id, long? session, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("key", key.ToString()));

            if (user_id.HasValue)
            {
                ls.Add(new Parameter("user_id", user_id.ToString()));
            }

            if (session.HasValue)
            {
                ls.Add(new Parameter("session", session.ToString()));
            }

            return this.SendRequest("getVariable", callback, ls.ToArray());
        }

        /// <summary>
        /// Get several application environment variables defined by the creator.
        /// </summary>
        /// <param name="key">First variable ID</param>
        /// <param name="count">Total number of returned variables.</param>
        /// <param name="user_id">User id for a personal variable. Without parameter the variable is shared for all app users.</param>
        /// <param name="session">Session ID.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>value - parameter value</returns>
        public long App_GetVariables(int key, int count, long? user_id, long? session, ApiCallback<VarInfo[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("key", key.ToString()));
            ls.Add(new Parameter("count", count.ToString()));

            if (user_id.HasValue)
            {
                ls.Add(new Parameter("user_id", user_id.ToString()));
            }
            if (session.HasValue)
            {
                ls.Add(new Parameter("session", session.ToString()));
            }

            return this.SendRequest("getVariables", callback, ls.ToArray());
        }

        /// <summary>
        /// Saves the variable value in the scope of the application for the current user.
        /// </summary>
        /// <param name="key">Variable ID</param>
        /// <param name="value">Value</param>
        /// <param name="user_id">User id for a personal variable.</param>
        /// <param name="session">Session ID.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>user_id - requested user ID, value - parameter value</returns>
        public long App_PutVariable(int key, long value, long? user_id, long? session, ApiCallback<VarInfo[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("key", key.ToString()));
            ls.Add(new Parameter("value", value.ToString()));

            if (user_id.HasValue)
            {
                ls.Add(new Parameter("user_id", user_id.ToString()));
            }
            if (session.HasValue)
            {
                ls.Add(new Parameter("session", session.ToString()));
            }

            return this.SendRequest("putVariable", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns current appliaction top 100 rating - the highest score for each user.
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns current appliaction top 100 rating - the highest score for each user.</returns>
        public long App_GetHighScores(ApiCallback<ScoreInfo[]> callback)
        {
            return this.SendRequest("getHighScores", callback);
        }

        /// <summary>
        /// Sets a user score in the application top rating (openapi.method.leader.top).
        /// </summary>
        /// <param name="score">User score.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns the number of users who have set a score over the user score (1 + this number equals the user rating). If a user has got a higher score before, 0 is returned.</returns>
        public long App_SetUserScore(long score, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("score", score.ToString()));

            return this.SendRequest("setUserScore", callback, ls.ToArray());
        }

        /// <summary>
        /// Gets messages from current user messages to a loaded application.
        /// </summary>
        /// <param name="messages_to_get">Max. number of the returned messages.</param>
        /// <param name="session">Session ID.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns> array of messages. Each message has a text and a date.</returns>
        public long App_GetMessages(int? messages_to_get, long? session, ApiCallback<MessageInfo[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            if (messages_to_get.HasValue)
            {
                ls.Add(new Parameter("messages_to_get", messages_to_get.ToString()));
            }

            if (session.HasValue)
            {
                ls.Add(new Parameter("session", session.ToString()));
            }

            return this.SendRequest("getMessages", callback, ls.ToArray());
        }

        /// <summary>
        /// Sends a message from the loaded application to the current user.
        /// </summary>
        /// <param name="messages">Json-массив с ID сообщений</param>
        /// <param name="session">Session ID.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>User ID</returns>
        public long App_SendMessage(string messages, long? session, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("messages", messages));

            if (session.HasValue)
            {
                ls.Add(new Parameter("session", session.ToString()));
            }

            return this.SendRequest("sendMessage", callback, ls.ToArray());
        }

        /// <summary>
        /// Gets server time
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Server time.</returns>
        public long App_GetServerTime(ApiCallback<string> callback)
        {
            return this.SendRequest("getServerTime", callback);
        }

        /// <summary>
        /// Retrieves ads list for the application
        /// </summary>
        /// <param name="count">Max number of returning result. Max value is 10</param>
        /// <param name="type">Ad type to display: 0 - ads for sale, 1 - ads for app download</param>
        /// <param name="apps_id">Apps IDs that should be displayed above others</param>
        /// <param name="min_price">Minimum price of ads (echo only)</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns ads array</returns>
        public long App_GetAds(int? count, int? type, long?[] apps_id, int? min_price, ApiCallback<Ads[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            if (count.HasValue)
            {
                ls.Add(new Parameter("count", count.ToString()));
            }

            if (type.HasValue)
            {
                ls.Add(new Parameter("type", type.ToString()));
            }

            if (apps_id != null)
            {
                // string.Join over the ToString of each element. A null entry in apps_id produces
                // an empty item between commas.
                ls.Add(new Parameter("apps_id", string.Join(",", apps_id.Select(appId => appId.ToString()).ToArray())));
            }

            if (min_price.HasValue)
            {
                ls.Add(new Parameter("min_price", min_price.ToString()));
            }

            return this.SendRequest("getAds", callback, ls.ToArray());
        }

        /// <summary>
        /// Sets a desired name in the left menu
        /// </summary>
        /// <param name="name">Applicaiton name to set (no more that 48 characters).</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>1 - if set successfully, 2 - an app with this name already exists, 3 - not enough coins on account to change an applicaiton title, 4 - an error occurred, 5 - name is unavailable</returns>
        public long App_SetNameInMenu(string name, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("name", name));

            return this.SendRequest("setNameInMenu", callback, ls.ToArray());
        }

        #endregion

        #region Question

        /// <summary>
        /// Get questions
        /// </summary>
        /// <param name="uids">List of IDs of the users whose questions you want to receive</param>
        /// <param name="sort">Answers sort. 1 - by the result datetime descending, 2 - by the last answer datetime. Default sort is 1.</param>
        /// <param name="need_profiles">1 - return additional user info</param>
        /// <param name="name_case">Case for declension of user name and surname</param>
        /// <param name="count">Total number of questions to return</param>
        /// <param name="offset">Offset relative to the whole number of questions (count)</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Questions_Get(long[] uids, int? sort, int need_profiles, string name_case, int? count, int? offset, ApiCallback<Question[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();
            // uids must not be null. An empty array omits the parameter.
            if (uids.Length > 0)
            {
                string usersList = "";
                foreach (long uid in uids)
                {
                    usersList += uid.ToString() + ",";
                }

                // This drops the trailing comma, so {1,2} becomes "1,2".
                usersList = usersList.Remove(usersList.Length - 1);
                ls.Add(new Parameter("uids", usersList));
            }
            if (sort.HasValue) ls.Add(new Parameter("sort", sort.ToString()));
            // need_profiles is always sent, even when it is 0.
            ls.Add(new Parameter("need_profiles", need_profiles.ToString()));
            // A null name_case leaves the parameter out. An empty string is still sent.
            if (name_case != null) ls.Add(new Parameter("name_case", name_case));
            if (count.HasValue) ls.Add(new Parameter("count", count.ToString()));
            if (offset.HasValue) ls.Add(new Parameter("offset", offset.ToString()));

            return this.SendRequest("questions.get", callback, ls.ToArray());
        }
        /// <summary>
        /// Get questions
        /// </summary>
        /// <param name="qid">Question ID</param>
        /// <param name="sort">Answers sort. 1 - by the result datetime descending, 2 - by the last answer datetime. Default sort is 1.</param>
        /// <param name="need_profiles">1 - return additional user info</param>
        /// <param name="name_case">Case for declension of user name and surname</param>
        /// <param name="count">Total number of questions to return</param>
        /// <param name="offset">Offset relative to the whole number of questions (count)</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Questions_Get(long qid, int? sort, int need_profiles, string name_case, int? count, int? offset, ApiCallback<Question[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("qid", qid.ToString()));
            if (sort.HasValue) ls.Add(new Parameter("sort", sort.ToString()));
            // need_profiles is always sent, even when it is 0.
            ls.Add(new Parameter("need_profiles", need_profiles.ToString()));
            if (name_case != null) ls.Add(new Parameter("name_case", name_case));
            if (count.HasValue) ls.Add(new Parameter("count", count.ToString()));
            if (offset.HasValue) ls.Add(new Parameter("offset", offset.ToString()));

            return this.SendRequest("questions.get", callback, ls.ToArray());
        }

        /// <summary>
        /// Edit a question
        /// </summary>
        /// <param name="qid">Question ID</param>
        /// <param name="text">Question text</param>
        /// <param name="type">New question type</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>The requested user ID (declined if no access rights)</returns>
        public long Questions_Edit(long qid, string text, int type, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("qid", qid.ToString()));
            // A null text value leaves the parameter out.
            if (text != null) ls.Add(new Parameter("text", text));
            ls.Add(new Parameter("type", type.ToString()));

            return this.SendRequest("questions.edit", callback, ls.ToArray());
        }

        /// <summary>
        /// Adds new question
        /// </summary>
        /// <param name="text">Question text</param>
        /// <param name="type">Question type</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Question ID</returns>
        public long Questions_Add(string text, int type, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            // A null text value leaves the parameter out.
            if (text != null) ls.Add(new Parameter("text", text));
            ls.Add(new Parameter("type", type.ToString()));

            return this.SendRequest("questions.add", callback, ls.ToArray());
        }

        /// <summary>
        /// Delete a question 
        /// </summary>
        /// <param name="qid">Question ID</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Questions_Delete(long qid, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("qid", qid.ToString()));

            return this.SendRequest("questions.delete", callback, ls.ToArray());
        }
        /// <summary>
        /// Search questions
        /// </summary>
        /// <param name="text">Search text</param>
        /// <param name="sort">Answers sort. Expert interviews only. 0 - Search by the molecularity division. Default - 0. 1 - by the question answering rate. 2 - by the question votes.</param>
        /// <param name="type">Type of questions. Default - 0. 0 - All questions. 1 - Ask the Expert. 2 - Polls. 3 - Quotes. 4 - Wisdom. 5 - Anecdotes. 6 - Humour. 7 - Enigmata. 8 - Law. 9 - Recipes. 10 - Medicine. 11 -Services. 12 - Finances. 13 - Travel.</param>
        /// <param name="need_profiles"></param>
        /// <param name="name_case"></param>
        /// <param name="count"></param>
        /// <param name="offset"></param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Question Array</returns>
        public long Questions_Search(string[] text, int? sort, int? type, int need_profiles, string name_case, int? count, int? offset, ApiCallback<Question[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            // The search terms are joined with commas into a single "text" value. An empty,
            // non-null array throws at the Remove below.
            if (text != null)
            {
                string str = "";

                foreach (string textPart in text)
                    str += textPart.ToString() + ",";

                str = str.Remove(str.Length - 1);

                ls.Add(new Parameter("text", str));
            }
            if (sort.HasValue) ls.Add(new Parameter("sort", sort.ToString()));
            if (type.HasValue) ls.Add(new Parameter("type", type.ToString()));
            // need_profiles is always sent, even when it is 0.
            ls.Add(new Parameter("need_profiles", need_profiles.ToString()));
            if (name_case != null) ls.Add(new Parameter("name_case", name_case));
            if (count.HasValue) ls.Add(new Parameter("count", count.ToString()));
            if (offset.HasValue) ls.Add(new Parameter("offset", offset.ToString()));

            return this.SendRequest("questions.search", callback, ls.ToArray());
        }
        /// <summary>
        /// Get possible question types
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Question type object</returns>
        public long Questions_GetTypes(ApiCallback<QuestionType[]> callback)
        {
            return this.SendRequest("questions.getTypes", callback);
        }
        /// <summary>
        /// Get outbound questions
        /// </summary>
        /// <param name="sort">Answers sort. Expert interviews only. 0 - Search by the molecularity division. Default - 0. 1 - by the question answering rate. 2 - by the question votes.</param>
        /// <param name="need_profiles">Return users' profiles. 0 - No. Default. 1 - Yes.</param>
        /// <param name="name_case">Declension of users' names. </param>
        /// <param name="count">Number of questions to show</param>
        /// <param name="offset">Offset</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Questions_GetOutbound(int? sort, int need_profiles, string name_case, int? count, int? offset, ApiCallback<Question[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            if (sort.HasValue) ls.Add(new Parameter("sort", sort.ToString()));
            // need_profiles is always sent, even when it is 0.
            ls.Add(new Parameter("need_profiles", need_profiles.ToString()));
            if (name_case != null) ls.Add(new Parameter("name_case", name_case));
            if (count.HasValue) ls.Add(new Parameter("count", count.ToString()));
            if (offset.HasValue) ls.Add(new Parameter("offset", offset.ToString()));

            return this.SendRequest("questions.getOutbound", callback, ls.ToArray());
        }

        /// <summary>
        /// Get answers
        /// </summary>
        /// <param name="qid"></param>
        /// <param name="sort">Answers sort. Expert interviews only. 0 - Search by the molecularity division. Default - 0. 1 - by the question answering rate. 2 - by the question votes. </param>
        /// <param name="need_profiles">Return users' profiles. 0 - No. Default. 1 - Yes.</param>
        /// <param name="count">Number of questions to show</param>
        /// <param name="offset">Offset</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Questions_GetAnswers(long qid, int? sort, int need_profiles, int? count, int? offset, ApiCallback<Answer[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("qid", qid.ToString()));
            if (sort.HasValue) ls.Add(new Parameter("sort", sort.ToString()));
            // need_profiles is always sent, even when it is 0.
            ls.Add(new Parameter("need_profiles", need_profiles.ToString()));
            if (count.HasValue) ls.Add(new Parameter("count", count.ToString()));
            if (offset.HasValue) ls.Add(new Parameter("offset", offset.ToString()));

            return this.SendRequest("questions.getAnswers", callback, ls.ToArray());
        }

        /// <summary>
        /// Add question answer variant
        /// </summary>
        /// <param name="uid">Question ID</param>
        /// <param name="qid">Question ID</param>
        /// <param name="text">Answer text or URL to a video or an audio.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Questions_AddAnswer(long uid, long qid, string text, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("uid", uid.ToString()));
            ls.Add(new Parameter("qid", qid.ToString()));
            ls.Add(new Parameter("text", text));

            return this.SendRequest("questions.addAnswer", callback, ls.ToArray());
        }

        /// <summary>
        /// Delete answer
        /// </summary>
        /// <param name="uid">Answer ID</param>
        /// <param name="aid">Answer ID</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Questions_DeleteAnswer(long uid, long aid, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("uid", uid.ToString()));
            ls.Add(new Parameter("aid", aid.ToString()));

            return this.SendRequest("questions.deleteAnswer", callback, ls.ToArray());
        }

        /// <summary>
        /// Set a mark for the answer
        /// </summary>
        /// <param name="uid">Answer ID</param>
        /// <param name="aid">Answer ID</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Questions_JoinAnswer(long uid, long aid, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("uid", uid.ToString()));
            ls.Add(new Parameter("aid", aid.ToString()));

            return this.SendRequest("questions.joinAnswer", callback, ls.ToArray());
        }

        /// <summary>
        /// Get answer voters
        /// </summary>
        /// <param name="uid"></param>
        /// <param name="aid"></param>
        /// <param name="sort"></param>
        /// <param name="need_profiles"></param>
        /// <param name="count"></param>
        /// <param name="offset"></param>
        /// <param name="callback"></param>
        /// <returns></returns>
        public long Questions_GetAnswerVotes(long uid, long aid, int? sort, int need_profiles, int? count, int? offset, ApiCallback<Votes> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("uid", uid.ToString()));
            ls.Add(new Parameter("aid", aid.ToString()));
            if (sort.HasValue) ls.Add(new Parameter("sort", sort.ToString()));
            // need_profiles is always sent, even when it is 0.
            ls.Add(new Parameter("need_profiles", need_profiles.ToString()));
            if (count.HasValue) ls.Add(new Parameter("count", count.ToString()));
            if (offset.HasValue) ls.Add(new Parameter("offset", offset.ToString()));

            return this.SendRequest("questions.getAnswerVotes", callback, ls.ToArray());
        }

        /// <summary>
        /// Cancel notifications of new results 
        /// </summary>
        /// <param name="aids">Comma-separated ID list</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>

        public long Question_MarkAsViewed(long[] aids, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();
            // aids must not be null. An empty array sends no "aids" parameter.
            if (aids.Length > 0)
            {
                string aidsList = "";
                foreach (long aid in aids)
                {
                    aidsList += aid.ToString() + ",";
                }

                aidsList = aidsList.Remove(aidsList.Length - 1);
                ls.Add(new Parameter("aids", aidsList));
            }

            return this.SendRequest("questions.markAsViewed", callback, ls.ToArray());
        }

        #endregion

        #region Common

        /// <summary>
        /// Checks if user has installed this app
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>
        /// 0 if he doesn't have that app
        /// 1 if he has app installed
        /// </returns>
        public long IsAppUser(ApiCallback<string> callback)
        {
            // Sends uid=0 rather than leaving the parameter out.
            return this.IsAppUser(0, callback);
        }

        /// <summary>
        /// Checks if user has installed this app
        /// </summary>
        /// <param name="uid">User id</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>
        /// 0 if he doesn't have that app
        /// 1 if he has app installed
        /// </returns>
        public long IsAppUser(long uid, ApiCallback<string> callback)
        {
            // uid is always sent, so the one-argument overload sends "0".
            Parameter[] parameters = { new Parameter("uid", uid.ToString()) };

            return this.SendRequest("isAppUser", callback, parameters);
        }

        /// <summary>
        /// A null result can come back when the reply held "{}", which is rewritten to null.
        /// </summary>
        public long GetUserBalance(ApiCallback<int?> callback)
        {
            return this.SendRequest("getUserBalance", callback);
        }

        /// <summary>
        /// Method to obtain settings of protected key from current user. 
        /// To be used in client session. 
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>User settings</returns>
        public long GetUserSettings(ApiCallback<UserSettings> callback)
        {
            return this.SendRequest("getUserSettings", callback);
        }

        /// <summary>
        /// Method to get groups the user is member of (whose mark "is member" is checked on the group page).
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Array of group IDs</returns>
        public long GetGroups(ApiCallback<long[]> callback)
        {
            return this.SendRequest("getGroups", callback);
        }

        /// <summary>
        ///  Method to get information about groups the user is member of (whose mark "is member" is checked on the group page). 
        /// Wide version 
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns the array of group objects, adding name_nom (name in nominative case) parameter to each object.</returns>
        public long GetGroupsFull(ApiCallback<GroupInfo[]> callback)
        {
            return this.SendRequest("getGroupsFull", callback);
        }

        /// <summary>
        /// Returns information about users by their IDs.
        /// </summary>
        /// <param name="uids">User IDs or their screen names</param>
        /// <param name="profileFields">Profile fields you want to return</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns array of user objects.</returns>
        public long GetProfiles(long[] uids, ProfileFields profileFields, ApiCallback<Profile[]> callback)
        {
            // Make uids
            string strUids = "";
            // Each uid is converted to int by the foreach, and uids must contain at least one
            // element for the Remove below.
            foreach (int uid in uids)
                strUids += uid + ",";
            // For {1,2} this gives "1,2".
            strUids = strUids.Remove(strUids.Length - 1);
            // Make fields
            string strProfileFields = profileFields.ToString().Replace(" ", "");

            // For a flags enum, ToString gives names separated by ", "; removing the spaces turns
            // "Sex, City" into "Sex,City".
            return this.SendRequest("getProfiles", callback, new Parameter[] {
                new Parameter("uids", strUids),
                new Parameter("fields", strProfileFields)
                });
        }

        #endregion

        #region Secure

        /// <summary>
        /// Sends notifications to the user.
        /// (Application has to have deep integration with vk.com and has to support secure methods).
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="uids">List of user ids to notify (no more than 100 per one request)</param>
        /// <param name="message">Text of the message of maximum size 255 bytes</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>List of user IDs who received notifications</returns>
        public long Secure_SendNotification(string d, int random, long[] uids, string message, ApiCallback<long[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));

            string uidsStr = "";

            // Each uid is converted to int by the foreach. uids must be non-empty for the Remove
            // below.
            foreach (int uid in uids)
                uidsStr += uid.ToString() + ",";

            // This drops the trailing comma, so {5,6} becomes "5,6".
            uidsStr = uidsStr.Remove(uidsStr.Length - 1);

            ls.Add(new Parameter("uids", uidsStr));

            ls.Add(new Parameter("message", message));

            return this.SendRequest("secure.sendNotification", callback, ls.ToArray());
        }

        /// <summary>
        /// Save application status message for the user.
        /// The status text may be shown on the user's games list page. This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="uid">Who's status about what do we save (by default, the current user)</param>
        /// <param name="status">Status text</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>1 - status was successfully saved, 0 - status wasn't saved</returns>
        public long Secure_SaveAppStatus(string d, int random, long uid, string status, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));
            ls.Add(new Parameter("uid", uid.ToString()));
            ls.Add(new Parameter("status", status));

            return this.SendRequest("secure.saveAppStatus", callback, ls.ToArray());
        }

        /// <summary>
        /// Get user's status texts saved with secure.saveAppStatus method. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="uid">User ID (by default, the current user)</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Secure_GetAppStatus(string d, int random, long uid, ApiCallback<string> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));
            ls.Add(new Parameter("uid", uid.ToString()));

            return this.SendRequest("secure.getAppStatus", callback, ls.ToArray());
        }

        /// <summary>
        /// Get users's game balance.
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="callback">Callback result function</param>
        /// <returns>balance value</returns>
        public long Secure_GetAppBalance(string d, int random, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));

            return this.SendRequest("secure.getAppBalance", callback, ls.ToArray());
        }

        /// <summary>
        /// Get users's game balance.
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="uid"></param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Secure_GetBalance(string d, int random, long uid, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));
            ls.Add(new Parameter("uid", uid.ToString()));

            return this.SendRequest("secure.getBalance", callback, ls.ToArray());
        }

        /// <summary>
        /// Withdraw user voices to the balance of the game. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="uid">User number</param>
        /// <param name="votes">Votes positive decimal number</param>
        /// <param name="test_mode">Using test mode (not completed transactions)</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>new balance</returns>
        public long Secure_WithdrawVotes(string d, int random, int uid, int votes, int? test_mode, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));
            ls.Add(new Parameter("uid", uid.ToString()));
            ls.Add(new Parameter("votes", votes.ToString()));

            if (test_mode.HasValue)
            {
                // When it is given, this test_mode replaces the default one that is present in
                // test mode.
                ls.Add(new Parameter("test_mode", test_mode.ToString()));
            }

            return this.SendRequest("secure.withdrawVotes", callback, ls.ToArray());
        }

        /// <summary>
        /// Get history of some player's deals (in-game purchases).
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="type">Transaction type: 1 - votes, 2 - purchased products</param>
        /// <param name="uid_from">Broker identifier (user, which granted transaction).</param>
        /// <param name="uid_to">Recipient identifier (user, which received transaction).</param>
        /// <param name="date_from">Date in YYYY-MM-DD format to show transactions not earlier. Default - one week ago.</param>
        /// <param name="date_to">Date in YYYY-MM-DD format to show transactions not later. Default - current date.</param>
        /// <param name="limit">Number of reporting transactions (limitation of total transaction number on the server). Default - 100</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Array of typical transactions is returned</returns>
        public long Secure_GetTransactionsHistory(string d, int random, int? type, long? uid_from, long? uid_to, string date_from, string date_to, long? limit, ApiCallback<Transaction[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));

            if (type.HasValue)
            {
                ls.Add(new Parameter("type", type.ToString()));
            }

            if (uid_from.HasValue)
            {
                ls.Add(new Parameter("uid_from", uid_from.ToString()));
            }

            if (uid_to.HasValue)
            {
                ls.Add(new Parameter("uid_to", uid_to.ToString()));
            }

            // A null date leaves the parameter out. The text is sent exactly as passed.
            if (date_from != null)
            {
                ls.Add(new Parameter("date_from", date_from));
            }

            if (date_to != null)
            {
                ls.Add(new Parameter("date_to", date_to));
            }

            if (limit.HasValue)
            {
                ls.Add(new Parameter("limit", limit.ToString()));
            }

            return this.SendRequest("secure.getTransactionsHistory", callback, ls.ToArray());
        }

        /// <summary>
        /// Method adds to a user (receiver of transaction) or updates information in rating to the application a user has voted. 
        /// It is possible to store such information as votes amount and a certain message, that a user has passed. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="uid">User id (transaction receiver)</param>
        /// <param name="rate">Votes amount</param>
        /// <param name="message">User messsage (255 byte maximum length)</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Update rating id, returns</returns>
        public long Secure_AddRating(string d, int random, long uid, int rate, string message, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));
            ls.Add(new Parameter("uid", uid.ToString()));
            ls.Add(new Parameter("rate", rate.ToString()));

            // A null message leaves the parameter out.
            if (message != null)
            {
                ls.Add(new Parameter("message", message));
            }

            return this.SendRequest("secure.addRating", callback, ls.ToArray());
        }

        /// <summary>
        /// Sets count of user level points. This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="uid">User id</param>
        /// <param name="counter">Counter value</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Commission id, returned 0 </returns>
        public long Secure_SetCounter(string d, int random, long uid, int counter, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));
            ls.Add(new Parameter("uid", uid.ToString()));
            ls.Add(new Parameter("counter", counter.ToString()));

            return this.SendRequest("secure.setCounter", callback, ls.ToArray());
        }

        /// <summary>
        /// Get history of SMS payments in the application. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="uid">User id (by default - all users of the application)</param>
        /// <param name="date_from">Show SMS not earlier, than a specified date in format YYYY-MM-DD</param>
        /// <param name="date_to">Show SMS not later, than a specified date in format YYYY-MM-DD</param>
        /// <param name="limit">Total number of returned SMS (limitation of total number on the server) by default - 100</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Array of notifications with a field response, if an application takes responce, or response_date field with date, when answer was taken.</returns>
        public long Secure_GetSMSHistory(string d, int random, long? uid, string date_from, string date_to, long? limit, ApiCallback<SMSNotification[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));

            if (uid.HasValue)
            {
                ls.Add(new Parameter("uid", uid.ToString()));
            }

            if (date_from != null)
            {
                ls.Add(new Parameter("date_from", date_from));
            }

            if (date_to != null)
            {
                ls.Add(new Parameter("date_to", date_to));
            }

            if (limit.HasValue)
            {
                ls.Add(new Parameter("limit", limit.ToString()));
            }

            return this.SendRequest("secure.getSMSHistory", callback, ls.ToArray());
        }


        /// <summary>
        /// Send SMS message to user's mobile device from an application.
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="uid">Recipient's identifier</param>
        /// <param name="message">SMS message test (maximum 160 symbols), sent to a user.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>SMS identifier</returns>
        public long Secure_SendSMSNotification(string d, int random, long uid, string message, ApiCallback<long> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));
            ls.Add(new Parameter("uid", uid.ToString()));
            ls.Add(new Parameter("message", message));

            return this.SendRequest("secure.sendSMSNotification", callback, ls.ToArray());
        }

        /// <summary>
        /// Get list of SMS sent in application. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="d"></param>
        /// <param name="random"></param>
        /// <param name="uid">User id whom SMS was sent</param>
        /// <param name="date_from">Show SMS not earlier, than a specified date in format YYYY-MM-DD</param>
        /// <param name="date_to">Show SMS not later, than a specified date in format YYYY-MM-DD</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Array of notifications with a field response, if an application takes responce, or response_date field with date, when answer was taken.</returns>
        public long Secure_GetSMS(string d, int random, long? uid, string date_from, string date_to, ApiCallback<SMSNotification[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("d", d));
            ls.Add(new Parameter("random", random.ToString()));

            if (uid.HasValue)
            {
                ls.Add(new Parameter("uid", uid.ToString()));
            }

            if (date_from != null)
            {
                ls.Add(new Parameter("date_from", date_from));
            }

            if (date_to != null)
            {
                ls.Add(new Parameter("date_to", date_to));
            }

            return this.SendRequest("secure.getSMS", callback, ls.ToArray());
        }

        /// <summary>
        /// Set string value for a language key. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="app_id">Application ID.</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, timestamp and some other parameters of the current method (random, key, value, locale, description) and the application private key.</param>
        /// <param name="v">API Version.</param>
        /// <param name="timestamp">Current timestamp in format YY-MM-DD HH24:MI:SS</param>
        /// <param name="random">Random integer.</param>
        /// <param name="key">Language key</param>
        /// <param name="value">Value for the translation</param>
        ///<param name="locale">Language</param>
        /// <param name="description">Description</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Secure_SetLanguageValue(long app_id, string sig, string v, string timestamp, int random, string key, string value, string locale, string description, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            // These values are added as ordinary parameters. The request is still signed by
            // SendRequest, which leaves the caller's sig out, and v replaces the default v.
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("timestamp", timestamp));
            ls.Add(new Parameter("random", random.ToString()));
            ls.Add(new Parameter("key", key));
            ls.Add(new Parameter("value", value));
            // A null locale or description is left out.
            if (locale != null) ls.Add(new Parameter("locale", locale));
            if (description != null) ls.Add(new Parameter("description", description));

            return this.SendRequest("secure.setLanguageValue", callback, ls.ToArray());
        }

        /// <summary>
        /// Delete string value for a language key. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="app_id">Application ID.</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, timestamp and some other parameters of the current method (random, key, value, locale, description) and the application private key.</param>
        /// <param name="v">API Version.</param>
        /// <param name="timestamp">Current timestamp in format YY-MM-DD HH24:MI:SS</param>
        /// <param name="random">Random integer.</param>
        /// <param name="key">Language key</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Secure_DeleteLanguageValue(long app_id, string sig, string v, string timestamp, int random, string key, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            // Here too app_id and v become ordinary parameters, and v replaces the default.
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("timestamp", timestamp));
            ls.Add(new Parameter("random", random.ToString()));
            ls.Add(new Parameter("key", key));

            return this.SendRequest("secure.deleteLanguageValue", callback, ls.ToArray());
        }

        #endregion

        #region Execute

        /// <summary>
        /// Executes remote calls on VK sever-side. This method works only with applications that have their own auth through the server side. 
        /// </summary>
        /// <param name="app_id">Application id.</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v and the application private key.</param>
        /// <param name="v">API version</param>
        /// <param name="code">Code that will be execute remotely</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Execute_Execute(long app_id, string sig, string v, string code, ApiCallback<object> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            // The caller-provided app_id and v are sent and signed; v replaces the default "v", and
            // sig is left out in favour of the request's own.
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("code", code));

            return this.SendRequest("execute", callback, ls.ToArray());
        }

        #endregion

        #region Language

        /// <summary>
        /// Gets the list of string values for specified keys.
        /// </summary>
        /// <param name="app_id">Application id.</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v and the application private key.</param>
        /// <param name="v">API version.</param>
        /// <param name="language">Language. Language that translations to return; if not specified, application default language is used.</param>
        /// <param name="keys">Keys list (maximum 100 keys).</param>
        /// <param name="all">Should return all values for each key. One key can has several records with different languages and/or different descriptions. If empty - return only one value (units with default language, if not exists - with any language).</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns array of values if several keys are specified or one object if one key is specified. Each object has fields key, value and locale.</returns>
        public long Language_GetValues(
            long app_id,
            string sig,
            string v,
            int? language,
            string[] keys,
            int? all,
            ApiCallback<object> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            if (language.HasValue) ls.Add(new Parameter("language", language.ToString()));
            string keysstr = "";
            // Keys are trimmed and joined with commas. keys must be non-null and non-empty for the
            // Remove below.
            foreach (string key in keys)
                keysstr += key.Trim().ToString() + ",";
            keysstr = keysstr.Remove(keysstr.Length - 1);
            ls.Add(new Parameter("keys", keysstr));
            if (all.HasValue) ls.Add(new Parameter("all", all.ToString()));


            return this.SendRequest("language.getValues", callback, ls.ToArray());
        }


        #endregion

        #region Photo

        /// <summary>
        /// Get photo album list.
        /// </summary>
        /// <param name="uid">User id.</param>
        /// <param name="aids">Photo albums ids.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Array of photo album objects</returns>
        public long Photos_GetAlbums(long uid, long[] aids, ApiCallback<Album[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("uid", uid.ToString()));
            // A null or empty aids array leaves the parameter out. Each ID is converted to int by
            // the foreach.
            if (aids != null && aids.Length > 0)
            {
                string strAlbumsIDs = string.Empty;
                foreach (int aid in aids)
                    strAlbumsIDs += aid.ToString() + ",";

                strAlbumsIDs = strAlbumsIDs.Remove(strAlbumsIDs.Length - 1);
                ls.Add(new Parameter("aids", strAlbumsIDs));
            }
            return this.SendRequest("photos.getAlbums", callback, ls.ToArray());
        }

        /// <summary>
        /// Get the photos of a specified album.
        /// </summary>
        /// <param name="uid">User id.</param>
        /// <param name="aid">Photo album id.</param>
        /// <param name="pids">Specified photos.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Array of photo objects.</returns>
        public long Photos_Get(long uid, long aid, long[] pids, ApiCallback<Photo[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("aid", aid.ToString()));
            ls.Add(new Parameter("uid", uid.ToString()));
            // A null or empty pids array leaves the parameter out. Each ID is converted to int by
            // the foreach.
            if (pids != null && pids.Length > 0)
            {
                string strPhotosIDs = string.Empty;
                foreach (int pid in pids)
                    strPhotosIDs += pid.ToString() + ",";

                strPhotosIDs = strPhotosIDs.Remove(strPhotosIDs.Length - 1);
                ls.Add(new Parameter("pids", strPhotosIDs));
            }

            return this.SendRequest("photos.get", callback, ls.ToArray());
        }

        /// <summary>
        /// Get the photos of a specified album.
        /// </summary>
        /// <param name="ids">Owner id-s.</param>
        /// <param name="photos">Photo id-s.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Array of photo objects.</returns>
        public long Photos_GetById(long[] ids, long[] photos, ApiCallback<Photo[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            // Pairs are built as owner_photo, for example {1,2} with {10,20} giving "1_10,2_20".
            // If the lengths differ or there are no photos, the parameter is left out and the
            // request is sent without it.
            if (photos != null && photos.Length > 0 && photos.Length == ids.Length)
            {
                string strIDs = "";
                for (int i = 0; i < photos.Length; i++)
                {
                    strIDs += ids[i].ToString() + "_" + photos[i] + ",";
                }

                strIDs = strIDs.Remove(strIDs.Length - 1);
                ls.Add(new Parameter("photos", strIDs));
            }

            return this.SendRequest("photos.getById", callback, ls.ToArray());
        }
        /// <summary>
        /// Create an empty album.
        /// </summary>
        /// <param name="title">Photo album id.</param>
        /// <param name="privacy">Usage access rights 
        /// 0 - all users,
        /// 1 - friends only,
        /// 2 - friends and friends of friends,
        /// 3 - current user
        /// </param>
        /// <param name="comment_privacy"> Access right level for adding comments. 
        /// 0 - all users, 
        /// 1 - friends only, 
        /// 2 - friends and friends of friends, 
        /// 3 - current user
        /// </param>
        /// <param name="description">Album description</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns album object</returns>
        public long Photos_CreateAlbum(string title, int privacy, int comment_privacy, string description, ApiCallback<Album> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("title", title));
            ls.Add(new Parameter("privacy", privacy.ToString()));
            ls.Add(new Parameter("comment_privacy", comment_privacy.ToString()));
            // A null description is left out.
            if (description != null)
                ls.Add(new Parameter("description", description));

            return this.SendRequest("photos.createAlbum", callback, ls.ToArray());
        }

        /// <summary>
        /// Edit photo album parameters.
        /// </summary>
        /// <param name="aid">Id of photo album</param>
        /// <param name="title">New album name.</param>
        /// <param name="privacy">Usage access rights 
        /// 0 - all users,
        /// 1 - friends only,
        /// 2 - friends and friends of friends,
        /// 3 - current user
        /// </param>
        /// <param name="comment_privacy"> Access right level for adding comments. 
        /// 0 - all users, 
        /// 1 - friends only, 
        /// 2 - friends and friends of friends, 
        /// 3 - current user
        /// </param>
        /// <param name="description">New album description.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Photos_EditAlbum(long aid, string title, int privacy, int comment_privacy, string description, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("aid", aid.ToString()));
            ls.Add(new Parameter("title", title));
            ls.Add(new Parameter("privacy", privacy.ToString()));
            ls.Add(new Parameter("comment_privacy", comment_privacy.ToString()));
            // A null description is left out.
            if (description != null)
                ls.Add(new Parameter("description", description));

            return this.SendRequest("photos.editAlbum", callback, ls.ToArray());
        }

        /// <summary>
        /// Get the server address (required to upload photos on the server).
        /// </summary>
        /// <param name="aid">Album ID</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns url, aid, mid for upload</returns>
        public long Photos_GetUploadServer(long aid, ApiCallback<PhotoUploadServer> callback)
        {
            return this.SendRequest("photos.getUploadServer", callback, new Parameter[] { new Parameter("aid", aid.ToString()) });
        }

        /// <summary>
        /// Get the server address (required to upload photos on the server).
        /// </summary>
        /// <param name="aid">Album ID</param>
        /// <param name="save_big">Parameter, should not be present for old clients of albums: 1 - the largest available image height of at least 604px is saved, 0 - but is fixed at 130px (for backward compatibility)</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns url, aid, mid for upload</returns>
        public long Photos_GetUploadServer(long aid, int save_big, ApiCallback<PhotoUploadServer> callback)
        {
            return this.SendRequest("photos.getUploadServer", callback, new Parameter[] { new Parameter("aid", aid.ToString()), new Parameter("save_big", save_big.ToString()) });

        }

        /// <summary>
        /// Save photos after successful uploading.
        /// </summary>
        /// <param name="aid">album_id parameter where the photo will be saved</param>
        /// <param name="server">Parameter returned when photo is upload</param>
        /// <param name="photoslist">photos_list from response after uploading</param>
        /// <param name="hash">Parameter returned when photo is upload</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Array of photo objects with parameters</returns>
        public long Photos_Save(long aid, string server, string photoslist, string hash, ApiCallback<Photo[]> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("aid", aid.ToString()));
            ls.Add(new Parameter("server", server));
            ls.Add(new Parameter("photos_list", photoslist));
            ls.Add(new Parameter("hash", hash));

            return this.SendRequest("photos.save", callback, ls.ToArray());
        }

        /// <summary>
        /// Get the server address (required to upload photos on the server).
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns url and aid for upload</returns>
        public long Photos_GetProfilesUploadServer(ApiCallback<ProfileUploadServer> callback)
        {
            return this.SendRequest("photos.getProfileUploadServer", callback);
        }

        /// <summary>
        /// Save photos after successful uploading.
        /// </summary>
        /// <param name="server">Parameter returned when photo is upload</param>
        /// <param name="photoslist">photos_list from response after uploading</param>
        /// <param name="hash">Parameter returned when photo is upload</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Array of photo objects with parameters</returns>
        public long Photos_SaveProfilePhotos(string server, string photoslist, string hash, ApiCallback<ProfilePhoto> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("server", server));
            ls.Add(new Parameter("photos_list", photoslist));
            ls.Add(new Parameter("hash", hash));

            return this.SendRequest("photos.saveProfilePhoto", callback, ls.ToArray());
        }

        /// <summary>
        /// Move a photo from one album to another.
        /// </summary>
        /// <param name="pid">Photo ID.</param>
        /// <param name="target_id">Destination album ID</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Photos_Move(long pid, long target_id, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("pid", pid.ToString()));
            ls.Add(new Parameter("target_id", target_id.ToString()));

            return this.SendRequest("photos.move", callback, ls.ToArray());
        }

        /// <summary>
        /// Move a photo from one album to another.
        /// </summary>
        /// <param name="pid">Photo ID.</param>
        /// <param name="target_id">Destination album ID</param>
        /// <param name="oid"></param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Photos_Move(long pid, long target_id, long oid, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("pid", pid.ToString()));
            ls.Add(new Parameter("target_id", target_id.ToString()));
            ls.Add(new Parameter("oid", oid.ToString()));

            return this.SendRequest("photos.move", callback, ls.ToArray());
        }

        /// <summary>
        /// Make a photo the cover of a photo album.
        /// </summary>
        /// <param name="pid">Photo ID.</param>
        /// <param name="aid">Destination album ID</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Photos_MakeCover(long pid, long aid, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("pid", pid.ToString()));
            ls.Add(new Parameter("aid", aid.ToString()));

            return this.SendRequest("photos.makeCover", callback, ls.ToArray());
        }

        /// <summary>
        /// Make a photo the cover of a photo album.
        /// </summary>
        /// <param name="pid">Photo ID.</param>
        /// <param name="target_id">Destination album ID</param>
        /// <param name="oid"></param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Photos_MakeCover(long pid, long target_id, long oid, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("pid", pid.ToString()));
            // target_id is sent as "aid".
            ls.Add(new Parameter("aid", target_id.ToString()));
            ls.Add(new Parameter("oid", oid.ToString()));

            return this.SendRequest("photos.makeCover", callback, ls.ToArray());
        }

        /// <summary>
        /// Reorder the photo albums.
        /// </summary>
        /// <param name="aid">Album ID</param>
        /// <param name="before">ID of the photo album before that the specified one shall be placed</param>
        /// <param name="after">ID of the photo album after that the specified one shall be placed</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Photos_ReorderAlbums(long aid, long before, long after, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("aid", aid.ToString()));
            ls.Add(new Parameter("before", before.ToString()));
            ls.Add(new Parameter("after", after.ToString()));

            // The API method name used here is the singular "reorderAlbum".
            return this.SendRequest("photos.reorderAlbum", callback, ls.ToArray());
        }
        /// <summary>
        /// Reorder the photos.
        /// </summary>
        /// <param name="aid">Album ID</param>
        /// <param name="before">ID of the photo before that the specified one shall be placed</param>
        /// <param name="after">ID of the photo after that the specified one shall be placed</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Photos_ReorderPhotos(long aid, long before, long after, ApiCallback<int> callback)
        {
            List<Parameter> ls = new List<Parameter>();

            ls.Add(new Parameter("aid", aid.ToString()));
            ls.Add(new Parameter("before", before.ToString()));
            ls.Add(new Parameter("after", after.ToString()));

            return this.SendRequest("photos.reorderPhotos", callback, ls.ToArray());
        }
        #endregion

        #region Activity

        /// <summary>
        /// Gets current activity of user.
        /// </summary>
        /// <param name="uid">User's ID.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns an object</returns>
        public long Activity_Get(long uid, ApiCallback<Activity> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("uid", uid.ToString()));
            return this.SendRequest("activity.get", callback, ls.ToArray());
        }

        /// <summary>
        /// Gets current user activity.
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns an object</returns>
        public long Activity_Get(ApiCallback<Activity> callback)
        {
            return this.SendRequest("activity.get", callback);
        }

        /// <summary>
        /// Sets current activity of user.
        /// </summary>
        /// <param name="text">New user activity.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Activity ID</returns>
        public long Activity_Set(string text, ApiCallback<long> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("text", text));
            return this.SendRequest("activity.set", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns history of user activity.
        /// </summary>
        /// <param name="uid">User's ID.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Activity_GetHistory(long uid, ApiCallback<ActivityHistory[]> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("uid", uid.ToString()));
            return this.SendRequest("activity.getHistory", callback, ls.ToArray());
        }

        /// <summary>
        /// Deletes activity history item. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="aid">Activity history item.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns true if it is successful or false it is failed.</returns>
        public long Activity_DeleteHistoryItem(long aid, ApiCallback<bool> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("aid", aid.ToString()));
            return this.SendRequest("activity.deleteHistoryItem", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns activity's news.
        /// </summary>
        /// <param name="timestamp">Time mark of the beginning of the period to return news for. UNIX time format.</param>
        /// <param name="offset">activity.getNews offset.</param>
        /// <param name="count">Num news to get.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns an array of objects.</returns>
        public long Activity_GetNews(long timestamp, long offset, int count, ApiCallback<ActivityNews[]> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("timestamp", timestamp.ToString()));
            ls.Add(new Parameter("offset", offset.ToString()));
            ls.Add(new Parameter("count", count.ToString()));
            // activity.getNews is reshaped the same way as audio.search. The leading count element
            // is removed so that the array parses as ActivityNews[].
            CallbackJsonPreprocess_Handler jsonPreprocessCallback = delegate(string data)
            {
                //if no error then need convert JSON
                if (!data.StartsWith("{\"error"))
                {
                    //remove need firs element in array
                    int removeStartIndex = data.IndexOf("[") + 1;
                    // This uses the first "[" and the next "," or "]" after it. For "[5,{" it
                    // removes "5,", and "[0]" becomes "[]".
                    int removeEnd = data.IndexOfAny(new char[] { ',', ']' }, removeStartIndex);
                    int removeLength = removeEnd - removeStartIndex + (data[removeEnd] == ',' ? 1 : 0);

                    data = data.Remove(removeStartIndex, removeLength);
                }
                return data;
            };

            return this.SendRequest("activity.getNews",
                new CallbackData()
                {
                    Callback = callback,
                    CallbackJsonPreprocess = jsonPreprocessCallback
                },
                ls.ToArray());
        }

        #endregion

        #region Wall

        /// <summary>
        /// Returns the wall upload server address to which an image can be uploaded.
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Instance of wall upload information</returns>
        public long Wall_GetPhotoUploadServer(ApiCallback<ProfileUploadServer> callback)
        {
            return this.SendRequest("wall.getPhotoUploadServer", callback);
        }

        /// <summary>
        /// Saves a post uploaded to the user wall.
        /// </summary>
        /// <param name="wall_id">User identifier. If a message is publishing from a community.</param>
        /// <param name="post_id">Post id when editing message.</param>
        /// <param name="photo_id">Identifier of an image uploaded with the help of wall.getPhotoUploadServer method.</param>
        /// <param name="message">Message text.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Instance(description of saved message)</returns>
        public long Wall_SavePost(int wall_id, int? post_id, int? photo_id, string message, ApiCallback<ProfilePost> callback)
        {
            var ls = new List<Parameter>();

            ls.Add(new Parameter("wall_id", wall_id.ToString()));

            if (post_id.HasValue)
            {
                ls.Add(new Parameter("post_id", post_id.ToString()));
            }

            if (photo_id.HasValue)
            {
                ls.Add(new Parameter("photo_id", photo_id.ToString()));
            }

            // A null message leaves the parameter out.
            if (message != null)
            {
                ls.Add(new Parameter("message", message));
            }

            return this.SendRequest("wall.savePost", callback, ls.ToArray());
        }

        #endregion

        #region SMS

        /// <summary>
        /// Set the SMS-prefix.
        /// </summary>
        /// <param name="prefix">Prefix, that will be attached to SMS messages. Maximum length - 16</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Instance(description of saved message)</returns>
        public long SMS_SetSMSPrefix(string prefix, ApiCallback<int> callback)
        {
            var ls = new List<Parameter>();

            ls.Add(new Parameter("prefix", prefix));

            return this.SendRequest("setSMSPrefix", callback, ls.ToArray());
        }

        /// <summary>
        /// Get the SMS-prefix.
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Instance(description of prefix)</returns>
        public long SMS_GetSMSPrefix(ApiCallback<string> callback)
        {
            return this.SendRequest("getSMSPrefix", callback);
        }

        #endregion

        #region Offers

        /// <summary>
        /// Edit commission, that is taken from SMS-notifications. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="message">Plain-text commission notes (255 byte max).</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Instance(description of prefix)</returns>
        public long Offers_Edit(string message, ApiCallback<int> callback)
        {
            var ls = new List<Parameter>();

            // A null message sends the request with no message parameter.
            if (message != null)
                ls.Add(new Parameter("message", message));

            return this.SendRequest("offers.edit", callback, ls.ToArray());
        }

        /// <summary>
        /// Open commission that is taken from SMS-notifications. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Instance(description of prefix)</returns>
        public long Offers_Open(ApiCallback<int> callback)
        {
            return this.SendRequest("offers.open", callback);
        }

        /// <summary>
        /// Close commission that is taken from SMS-notifications. 
        /// This method works only with applications that have their own auth through the server side.
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns>Instance(description of prefix)</returns>
        public long Offers_Close(ApiCallback<int> callback)
        {
            return this.SendRequest("offers.close", callback);
        }

        #endregion

        #region Video

        /// <summary>
        /// Get information about user videos, that are placed on current service.
        /// </summary>
        /// <param name="app_id">Application ID.</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v and the application private key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_Get(long app_id, string sig, string v, ApiCallback<Video[]> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            return this.SendRequest("video.get", callback, ls.ToArray());
        }

        /// <summary>
        /// videos is added without a null check, so it must be non-null.
        /// </summary>
        public long Video_Get(long app_id, string sig, string v, string videos, int width, int count, int offset, ApiCallback<Video[]> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));

            ls.Add(new Parameter("videos", videos));
            ls.Add(new Parameter("width", width.ToString()));
            ls.Add(new Parameter("count", count.ToString()));
            ls.Add(new Parameter("offset", offset.ToString()));


            return this.SendRequest("video.get", callback, ls.ToArray());


        }

        public long Video_Get(long app_id, string sig, string v, long uid, int width, int count, int offset,ApiCallback<Video[]> callback)
		{
            var ls = new List<Parameter>();
			ls.Add (new Parameter ("app_id", app_id.ToString ()));
			ls.Add (new Parameter ("sig", sig.ToString ()));
			ls.Add (new Parameter ("v", v));
			
			ls.Add (new Parameter ("uid", uid.ToString ()));
			ls.Add (new Parameter ("width", width.ToString ()));
			ls.Add (new Parameter ("count", count.ToString ()));
			ls.Add (new Parameter ("offset", offset.ToString ()));
			
			
            return this.SendRequest("video.get", callback, ls.ToArray());
		}
        /// <summary>
        /// Edit video.
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v and seven other patametrs of the current method (vid, oid, name, desc, privacy, privacy_view, privacy_comment) and the application secret key.  Fields splitted by comma.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="vid">Video ID, required to edit</param>
        /// <param name="oid">Video owner's ID, default - current user</param>
        /// <param name="name">New video name</param>
        /// <param name="desc">New video description</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_Get(long app_id, string sig, string v, long vid, long oid, string name, string desc, ApiCallback<int> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("vid", vid.ToString()));
            ls.Add(new Parameter("oid", oid.ToString()));
            ls.Add(new Parameter("name", name));
            ls.Add(new Parameter("desc", desc));
            // name and desc must be non-null, because they are added unconditionally.
            return this.SendRequest("video.edit", callback, ls.ToArray());
        }

        /// <summary>
        /// Add video in album.
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, vid, oid and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="vid">Video ID, required to edit</param>
        /// <param name="oid">Video owner's ID, default - current user</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_Add(long app_id, string sig, string v, long vid, long oid, ApiCallback<int> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("vid", vid.ToString()));
            ls.Add(new Parameter("oid", oid.ToString()));
            return this.SendRequest("video.add", callback, ls.ToArray());
        }

        /// <summary>
        /// Delete Video
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, vid, oid and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="vid">Video ID, required to edit</param>
        /// <param name="oid">Video owner's ID, default - current user</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_Delete(long app_id, string sig, string v, long vid, long oid, ApiCallback<int> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("vid", vid.ToString()));
            ls.Add(new Parameter("oid", oid.ToString()));
            return this.SendRequest("video.delete", callback, ls.ToArray());
        }

        /// <summary>
        /// Search videos.
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v and nine other patametrs of the current method (q, sort, hd, adult, filters, search_in_description, longer, shorter, count, offset) and the application secret key. Fields splitted by comma.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="q">Search string (64 bytes max)</param>
        /// <param name="sort">Sorting method, 1 - by rank, 2 - by duration, 3 - by date, 4 - by rank, 0 - by date adding</param>
        /// <param name="hd">HD, if 1</param>
        /// <param name="count">Count of videos to return.</param>
        /// <param name="offset">Offset of videos.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_Search(long app_id, string sig, string v, string q, int? sort, int? hd, int? count, int? offset, ApiCallback<SearchedVideo[]> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            if (q != null)
                ls.Add(new Parameter("q", q.ToString()));

            if (sort.HasValue)
            {
                ls.Add(new Parameter("sort", sort.ToString()));
            }

            if (hd.HasValue)
            {
                ls.Add(new Parameter("hd", hd.ToString()));
            }

            if (count.HasValue)
            {
                ls.Add(new Parameter("count", count.ToString()));
            }

            if (offset.HasValue)
            {
                ls.Add(new Parameter("offset", offset.ToString()));
            }
            return this.SendRequest("video.search", callback, ls.ToArray());
        }

        /// <summary>
        /// Get user videos 
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, uid, offset, count and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        ///<param name="uid">User ID. Since API 3.0 can be undefined, and then will return current user videos</param>
        /// <param name="offset">Offset of videos.</param>
        /// <param name="count">Count of videos to return.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_GetUserVideos(long app_id, string sig, string v, string uid, int? offset, int? count, ApiCallback<UserVideo[]> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));

            // uid is a string here, and a null value leaves it out.
            if (uid != null)
                ls.Add(new Parameter("uid", uid));
            if (count.HasValue)
            {
                ls.Add(new Parameter("count", count.ToString()));
            }

            if (offset.HasValue)
            {
                ls.Add(new Parameter("offset", offset.ToString()));
            }
            return this.SendRequest("video.getUserVideos", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns comment list.
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, uid, oid, offset, count and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="vid">Video ID</param>
        /// <param name="owner_id">Comment owner's ID, default - current user</param>
        /// <param name="offset">Offset of videos.</param>
        /// <param name="count">Count of videos to return.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_GetUserVideos(long app_id, string sig, string v, long vid, long? owner_id, int? offset, int? count, ApiCallback<Comment[]> callback)
        {
            // Despite the name, this overload calls video.getComments, and it is distinguished by
            // the long vid parameter and the Comment[] callback.
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));

            ls.Add(new Parameter("vid", vid.ToString()));
            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }
            if (count.HasValue)
            {
                ls.Add(new Parameter("count", count.ToString()));
            }

            if (offset.HasValue)
            {
                ls.Add(new Parameter("offset", offset.ToString()));
            }
            return this.SendRequest("video.getComments", callback, ls.ToArray());
        }

        /// <summary>
        /// Create comment.
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, vid, oid, message and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="vid">Video ID</param>
        /// <param name="owner_id">Comment owner's ID, default - current user</param>
        /// <param name="message">Text of comment (4096 bytes max). You do not need to encode it.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_CreateComment(long app_id, string sig, string v, long vid, long? owner_id,  string message, ApiCallback<long> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("vid", vid.ToString()));
            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }
            // message must be non-null, because ToString is called on it.
            ls.Add(new Parameter("message", message.ToString()));
            return this.SendRequest("video.createComment", callback, ls.ToArray());
        }

        /// <summary>
        /// Edit comment.
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, vid, oid, message and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="owner_id">Comment owner's ID, default - current user</param>
        /// <param name="cid">Comment ID</param>
        /// <param name="message">Text of comment (4096 bytes max). You do not need to encode it.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_EditComment(long app_id, string sig, string v, long? owner_id, long cid, string message, ApiCallback<int> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));

            ls.Add(new Parameter("cid", cid.ToString()));

            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }
            // message must be non-null, because ToString is called on it.
            ls.Add(new Parameter("message", message.ToString()));
            return this.SendRequest("video.editComment", callback, ls.ToArray());
        }

        /// <summary>
        /// Delete comment.
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, vid, oid, message and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="owner_id">Comment owner's ID, default - current user</param>
        /// <param name="cid">Comment ID</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_DeleteComment(long app_id, string sig, string v, long? owner_id, long cid, ApiCallback<int> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("cid", cid.ToString()));
            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }
            return this.SendRequest("video.deleteComment", callback, ls.ToArray());
        }


        /// <summary>
        /// Get tag for video
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, vid, oid and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="vid">Video ID</param>
        /// <param name="owner_id">Comment owner's ID, default - current user</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_GetTags(long app_id, string sig, string v, long? owner_id, long vid, ApiCallback<Tag[]> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("vid", vid.ToString()));
            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }
            return this.SendRequest("video.getTags", callback, ls.ToArray());
        }

        /// <summary>
        /// Add 
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, vid, uid, oid and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="vid">Video ID</param>
        /// <param name="owner_id">Video owner's ID, default - current user</param>
        /// <param name="uid">User, that add tag</param> 
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_PutTag(long app_id, string sig, string v, long? owner_id, long vid, long uid, ApiCallback<long> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            ls.Add(new Parameter("vid", vid.ToString()));

            ls.Add(new Parameter("uid", uid.ToString()));
            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }
            return this.SendRequest("video.putTag", callback, ls.ToArray());
        }

        /// <summary>
        /// Remove tag from video.
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, vid, oid, tag_id and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="vid">Video ID</param>
        /// <param name="owner_id">Video owner's ID, default - current user</param>
        /// <param name="tag_id">Tag, that need remove</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_RemoveTag(long app_id, string sig, string v, long? owner_id, long vid, long tag_id, ApiCallback<int> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));

            ls.Add(new Parameter("vid", vid.ToString()));
            ls.Add(new Parameter("tag_id", tag_id.ToString()));
            if (owner_id.HasValue)
            {
                ls.Add(new Parameter("owner_id", owner_id.ToString()));
            }
            return this.SendRequest("video.removeTag", callback, ls.ToArray());
        }

        /// <summary>
        /// Save video address. This method not require authorisation.
        /// </summary>
        /// <param name="app_id">Application ID</param>
        /// <param name="sig">MD5 hash of parameter string app_id, v, name, description and the application secret key.</param>
        /// <param name="v">API version. Current: 3.0</param>
        /// <param name="name">Video name, max 128 bytes</param>
        /// <param name="description">Video description, max 2048 byte</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Video_Save(long app_id, string sig, string v, string name, string description, ApiCallback<VideoUploadServer> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("app_id", app_id.ToString()));
            ls.Add(new Parameter("sig", sig.ToString()));
            ls.Add(new Parameter("v", v));
            
            // A null name or description is left out.
            if (name!=null)
                ls.Add(new Parameter("name", name));

            if (description != null)
                ls.Add(new Parameter("description", description));

            return this.SendRequest("video.save", callback, ls.ToArray());
        }
        #endregion

        #region Places

        /// <summary>
        /// Add new place.
        /// </summary>
        /// <param name="title">Place name.</param>
        /// <param name="latitude">Latitude of place</param>
        /// <param name="longtitude">Longtitude of place</param>
        /// <param name="type">Type of place. Use places.getTypes method for specific ids.</param>
        /// <param name="country">Country of place</param>
        /// <param name="city">City of place</param>
        /// <param name="address">Place address</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Place ID</returns>
        public long Places_Add(string title, int latitude, int longtitude, int type, int? country, long? city, string address, ApiCallback<long> callback)
        {
            var ls = new List<Parameter>();

            ls.Add(new Parameter("title", title));
            ls.Add(new Parameter("latitude", latitude.ToString()));
            // The parameter name is spelled "longtitude" and is sent and signed in that form.
            ls.Add(new Parameter("longtitude", longtitude.ToString()));
            ls.Add(new Parameter("type", type.ToString()));

            if (country.HasValue)
                ls.Add(new Parameter("country", country.ToString()));

            if (city.HasValue)
                ls.Add(new Parameter("city", city.ToString()));

            if (address != null)
                ls.Add(new Parameter("address", address));

            return this.SendRequest("places.add", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns information about a place by place ID.
        /// </summary>
        /// <param name="places">IDs of places.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>Returns a place object.</returns>
        public long Places_GetById(long?[] places, ApiCallback<Place[]> callback)
        {
            var ls = new List<Parameter>();

            // places must be non-null. An empty array omits the parameter, and a null element
            // throws at the cast.
            if (places.Length > 0)
            {
                string placesStr = "";
                foreach (long? place in places)
                {
                    // Each nullable ID is cast to int before formatting.
                    placesStr += ((int)place).ToString() + ",";
                }

                placesStr = placesStr.Remove(placesStr.Length - 1);
                ls.Add(new Parameter("places", placesStr));
            }

            return this.SendRequest("places.getById", callback, ls.ToArray());
        }

        /// <summary>
        /// Search places
        /// </summary>
        /// <param name="latitude">Search center latitude.</param>
        /// <param name="longtitude">Search center longtitude.</param>
        /// <param name="q">Search query.</param>
        /// <param name="radius">Search radius. Is not required if query is not empty. Available values: 10000, 5000, 3000, 1000, 800, 500, 200, 100, 50. Default - 5000.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Places_Search(int latitude, int longtitude, string q, int? radius, ApiCallback<SearchedPlace[]> callback)
        {
            var ls = new List<Parameter>();

            ls.Add(new Parameter("latitude", latitude.ToString()));
            ls.Add(new Parameter("longtitude", longtitude.ToString()));

            // q must be non-null. An empty string leaves it out.
            if (q.Length > 0)
                ls.Add(new Parameter("q", q));

            if (radius.HasValue)
                ls.Add(new Parameter("radius", radius.ToString()));

            return this.SendRequest("places.search", callback, ls.ToArray());
        }

        /// <summary>
        /// Checkin current user or community to a place.
        /// </summary>
        /// <param name="place_id">Place id.</param>
        /// <param name="text">Text of the checkin message.</param>
        /// <param name="latitude">Latitude of the user.</param>
        /// <param name="longtitude">Longtitude of the user.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Places_Checkin(long place_id, string text, int? latitude, int? longtitude, ApiCallback<long> callback)
        {
            var ls = new List<Parameter>();

            ls.Add(new Parameter("place_id", place_id.ToString()));

            // text must be non-null. An empty string leaves it out.
            if (text.Length > 0)
                ls.Add(new Parameter("text", text));

            if (latitude.HasValue)
                ls.Add(new Parameter("latitude", latitude.ToString()));

            if (longtitude.HasValue)
                ls.Add(new Parameter("longtitude", longtitude.ToString()));

            return this.SendRequest("places.checkin", callback, ls.ToArray());
        }

        /// <summary>
        /// Return information about user friend's checkins
        /// </summary>
        /// <param name="latitude">Latitude of the user.</param>
        /// <param name="longtitude">Longtitude of the user.</param>
        /// <param name="place">Place id.</param>
        /// <param name="uid">User id. If parameter is specified only one's user's checkin would be returned (all user friends checkins in other case).</param>
        /// <param name="offset">Offset needed to return a specific subset of checkins. Since 5.0 maximum offset, that can be returned -  600)</param>
        /// <param name="count">Number of returned checkins.</param>
        /// <param name="timestamp">Date in Unixtime format. Return only checkins, created after the specified date.</param>
        /// <param name="friends_only">Return only user's friends checkins.</param>
        /// <param name="need_places">Return information about places.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Places_GetCheckin(int? latitude, int? longtitude, int? place, long? uid, int? offset, int? count, string timestamp, int? friends_only, int? need_places, ApiCallback<object> callback)
        {
            var ls = new List<Parameter>();

            if (latitude.HasValue)
                ls.Add(new Parameter("latitude", latitude.ToString()));

            if (longtitude.HasValue)
                ls.Add(new Parameter("longtitude", longtitude.ToString()));

            if (place.HasValue)
                ls.Add(new Parameter("place", place.ToString()));

            if (uid.HasValue)
                ls.Add(new Parameter("uid", uid.ToString()));

            if (offset.HasValue)
                ls.Add(new Parameter("offset", offset.ToString()));

            if (count.HasValue)
                ls.Add(new Parameter("count", count.ToString()));

            // timestamp must be non-null. An empty string leaves it out.
            if (timestamp.Length > 0)
                ls.Add(new Parameter("timestamp", timestamp));

            if (friends_only.HasValue)
                ls.Add(new Parameter("friends_only", friends_only.ToString()));

            if (need_places.HasValue)
                ls.Add(new Parameter("need_places", need_places.ToString()));


            // The method name is "getCheckins" even though the wrapper is named Places_GetCheckin.
            return this.SendRequest("places.getCheckins", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns list of types of places.
        /// </summary>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Places_GetTypes(ApiCallback<PlaceType[]> callback)
        {
            return this.SendRequest("places.getTypes", callback);
        }

        /// <summary>
        /// Returns a list of countries
        /// </summary>
        /// <param name="need_full">1 - to return extended list of country data (all country names, country flag URLs). 0 - to return the basic info (default).</param>
        /// <param name="code">Two-letter code of the needed country. Used to get the only country (ISO 3166-1 alpha-2 standard ).</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Places_GetCountries(int? need_full, string code, ApiCallback<CountryType[]> callback)
        {
            var ls = new List<Parameter>();

            if (need_full.HasValue)
                ls.Add(new Parameter("need_full", need_full.ToString()));
            if (code != null)
                ls.Add(new Parameter("code", code));

            return this.SendRequest("places.getCountries", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns a list of cities.
        /// </summary>
        /// <param name="country">Country ID.</param>
        /// <param name="q">Search query string.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Places_GetCities(long country, string q, ApiCallback<CityType[]> callback)
        {
            var ls = new List<Parameter>();

            ls.Add(new Parameter("country", country.ToString()));

            if (q != null)
                ls.Add(new Parameter("q", q));

            return this.SendRequest("places.getCities", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns information about countries by their IDs.
        /// </summary>
        /// <param name="cid">Country IDs.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Places_GetCountryById(long[] cid, ApiCallback<SearchedCountry[]> callback)
        {
            var ls = new List<Parameter>();
            string cidStr = "";
            // Each ID is cast to int, and cid must be non-empty for the Remove below.
            foreach (long cids in cid)
            {
                cidStr += ((int)cids).ToString() + ",";
            }

            cidStr = cidStr.Remove(cidStr.Length - 1);
            ls.Add(new Parameter("cid", cidStr));
            return this.SendRequest("places.getCountryById", callback, ls.ToArray());
        }

        /// <summary>
        /// Returns information about cities by their IDs.
        /// </summary>
        /// <param name="cid">City IDs.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Places_GetCityById(long[] cid, ApiCallback<SearchedCity[]> callback)
        {
            var ls = new List<Parameter>();
            string cidStr = "";
            // Each ID is cast to int, and cid must be non-empty for the Remove below.
            foreach (long cids in cid)
            {
                cidStr += ((int)cids).ToString() + ",";
            }

            cidStr = cidStr.Remove(cidStr.Length - 1);
            ls.Add(new Parameter("cid", cidStr));
            return this.SendRequest("places.getCityById", callback, ls.ToArray());
        }

        #endregion

        #region Pages

        /// <summary>
        /// Retrieves a wiki page content. Can be used to retrieve its source with the specified revision.
        /// </summary>
        /// <param name="pid">Page ID.</param>
        /// <param name="gid">Group (public) ID.</param>
        /// <param name="need_html">Return page html with the source (0 - no, 1 - yes). 0 is set by default.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Pages_Get(long pid, long gid, int? need_html, ApiCallback<Page> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("pid", pid.ToString()));
            ls.Add(new Parameter("gid", gid.ToString()));

            if (need_html.HasValue)
                ls.Add(new Parameter("need_html", need_html.ToString()));

            return this.SendRequest("pages.get", callback, ls.ToArray());
        }

        /// <summary>
        /// Saves a wiki page content.
        /// </summary>
        /// <param name="pid">Page ID.</param>
        /// <param name="gid">Group (public) ID.</param>
        /// <param name="text">New page text in wiki-format.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns>pid - The saved page id.</returns>
        public long Pages_Save(long pid, long gid, string text, ApiCallback<long> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("pid", pid.ToString()));
            ls.Add(new Parameter("gid", gid.ToString()));

            // A null text value leaves the parameter out.
            if (text != null)
                ls.Add(new Parameter("text", text));

            return this.SendRequest("pages.save", callback, ls.ToArray());
        }
        /// <summary>
        /// Saves a wiki page content.
        /// </summary>
        /// <param name="pid">Page ID.</param>
        /// <param name="gid">Group (public) ID.</param>
        /// <param name="view">Access level for page reading</param>
        /// <param name="edit">Access level for page editing</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Pages_SaveAccess(long pid, long gid, int view, int edit, ApiCallback<long> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("pid", pid.ToString()));
            ls.Add(new Parameter("gid", gid.ToString()));
            ls.Add(new Parameter("view", view.ToString()));
            ls.Add(new Parameter("edit", edit.ToString()));

            return this.SendRequest("pages.saveAccess", callback, ls.ToArray());
        }

        /// <summary>
        /// Retrieves info about wiki page with the specified revision.
        /// </summary>
        /// <param name="pid">Page ID.</param>
        /// <param name="gid">Group (public) ID.</param>
        /// <param name="need_html">Return page html with the source (0 - no, 1 - yes). 0 is set by default.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Pages_GetVersion(long pid, long gid, int? need_html, ApiCallback<Page> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("pid", pid.ToString()));
            ls.Add(new Parameter("gid", gid.ToString()));

            if (need_html.HasValue)
            {
                ls.Add(new Parameter("need_html", need_html.ToString()));
            }

            return this.SendRequest("pages.getVersion", callback, ls.ToArray());
        }

        /// <summary>
        /// Retrieves list of all the page's revisions.
        /// </summary>
        /// <param name="pid">Page ID.</param>
        /// <param name="gid">Group (public) ID.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Pages_GetHistory(long pid, long gid, ApiCallback<PageVersion[]> callback)
        {
            var ls = new List<Parameter>();
            ls.Add(new Parameter("pid", pid.ToString()));
            ls.Add(new Parameter("gid", gid.ToString()));
            // The method name is sent in lowercase as "pages.gethistory".
            return this.SendRequest("pages.gethistory", callback, ls.ToArray());
        }

        /// <summary>
        /// Get a list of wiki page names of the specified group. By default no more than 500 page names are returned.
        /// </summary>
        /// <param name="gid">Group (public) ID.</param>
        /// <param name="callback">Callback result function</param>
        /// <returns></returns>
        public long Pages_GetTitles(long gid, ApiCallback<Page[]> callback)
        {
            var ls = new List<Parameter>();

            ls.Add(new Parameter("gid", gid.ToString()));

            return this.SendRequest("pages.getTitles", callback, ls.ToArray());
        }
        #endregion
    }
}
