using System.Linq;
using VkApi.DataTypes;
using Xunit;

namespace VkApi.Tests
{
    /// <summary>
    /// One test per VkApi method group, through Vk.Instance.Api against the API server stand-in:
    /// what the server received and what the callback got.
    /// </summary>
    [Collection("Page")]
    public class ApiTests
    {
        private readonly PageFixture _page;

        public ApiTests(PageFixture page)
        {
            _page = page;
        }

        /// <summary>
        /// Sets the reply first, since the server looks a method up in Replies when the request
        /// arrives. A later Call for the same method overwrites it, as Friends and Audio_Search do.
        /// RawJson is the assertion's message, so a failed call shows the server's JSON.
        /// </summary>
        private Response<T> Call<T>(string method, string reply, System.Func<VkApi, ApiCallback<T>, long> call)
        {
            _page.Server.Replies[method] = reply;
            Response<T> response = _page.Call(call);
            Assert.False(response.IsError, response.RawJson);
            return response;
        }

        [Fact]
        public void Notes()
        {
            // date arrives as the JSON string "1", while ncom and read_ncom are numbers.
            Note[] notes = Call<Note[]>("notes.get", "[{\"nid\":3,\"uid\":7,\"title\":\"Plan\",\"text\":\"x\",\"date\":\"1\",\"ncom\":2,\"read_ncom\":1}]",
                (api, cb) => api.Notes_Get(7, new long[] { 3, 9 }, 1, 10, null, cb)).ResponseData;
            // The nids array {3, 9} must go out as one comma-joined value, nids=3,9. The null
            // fifth argument is not checked.
            _page.AssertSent("notes.get", "uid=7", "nids=3,9", "sort=1", "count=10");
            Assert.Equal("Plan", notes.Single().title);
            Assert.Equal(2, notes[0].ncom);
        }

        [Fact]
        public void Audio_Search_cuts_the_leading_count()
        {
            // The reply starts with the total 24 before its one item, yet the result holds a
            // single Audio, so the wrapper drops that leading count.
            Audio[] audio = Call<Audio[]>("audio.search", "[24,{\"aid\":11,\"owner_id\":7,\"artist\":\"A\",\"title\":\"Song\",\"duration\":90,\"url\":\"http://a/1.mp3\",\"lyrics_id\":0}]",
                (api, cb) => api.Audio_Search("song", cb, sort: true, count: 5)).ResponseData;
            // sort: true goes out as sort=1.
            _page.AssertSent("audio.search", "q=song", "sort=1", "count=5");
            Assert.Equal(11, audio.Single().aid);
            Assert.Equal("Song", audio[0].title);

            // A reply holding only the count, [0], gives an empty array rather than an error or
            // null.
            Assert.Empty(Call<Audio[]>("audio.search", "[0]", (api, cb) => api.Audio_Search("none", cb)).ResponseData);
        }

        [Fact]
        public void Friends()
        {
            // Without fields the reply is a bare id list, read as long[].
            long[] ids = Call<long[]>("friends.get", "[2,3]", (api, cb) => api.Friends_Get(cb)).ResponseData;
            Assert.Equal(new long[] { 2, 3 }, ids);

            Friend[] friends = Call<Friend[]>("friends.get", "[{\"uid\":2,\"first_name\":\"Ann\",\"photo\":\"p\"}]",
                (api, cb) => api.Friends_Get(new[] { ProfileFields.first_name, ProfileFields.photo }, NameCasesFields.gen, cb)).ResponseData;
            // The two ProfileFields go out in the given order joined by a comma, and
            // NameCasesFields.gen as name_case=gen.
            _page.AssertSent("friends.get", "fields=first_name,photo", "name_case=gen");
            Assert.Equal("Ann", friends.Single().first_name);
        }

        [Fact]
        public void App()
        {
            // The reply 42 is read as a long; the null third argument is not checked.
            Assert.Equal(42, Call<long>("getVariable", "42", (api, cb) => api.App_GetVariable(1280, 7, null, cb)).ResponseData);
            _page.AssertSent("getVariable", "key=1280", "user_id=7");

            ScoreInfo[] scores = Call<ScoreInfo[]>("getHighScores", "[{\"score\":900,\"user_id\":7,\"user_name\":\"Max\"}]",
                (api, cb) => api.App_GetHighScores(cb)).ResponseData;
            Assert.Equal(900, scores.Single().score);

            MessageInfo[] messages = Call<MessageInfo[]>("getMessages", "[{\"user_id\":7,\"time\":\"10\",\"user_name\":\"Max\",\"message\":\"hi\"}]",
                (api, cb) => api.App_GetMessages(5, null, cb)).ResponseData;
            // Only messages_to_get is checked here.
            _page.AssertSent("getMessages", "messages_to_get=5");
            Assert.Equal("hi", messages.Single().message);

            // getServerTime's reply is a JSON string and comes back as that string, not as a
            // number.
            Assert.Equal("1300000000", Call<string>("getServerTime", "\"1300000000\"", (api, cb) => api.App_GetServerTime(cb)).ResponseData);

            Ads[] ads = Call<Ads[]>("getAds", "[{\"title\":\"Buy\",\"description\":\"d\",\"photo\":\"p\",\"link\":\"l\"}]",
                (api, cb) => api.App_GetAds(2, 0, new long?[] { 10, 11 }, null, cb)).ResponseData;
            // The long? array {10, 11} becomes apps_id=10,11.
            _page.AssertSent("getAds", "count=2", "type=0", "apps_id=10,11");
            Assert.Equal("Buy", ads.Single().title);

            Assert.Equal(1, Call<int>("setNameInMenu", "1", (api, cb) => api.App_SetNameInMenu("My game", cb)).ResponseData);
            // The server URL-decodes each pair before the check, so the space in the name is
            // compared as a plain space.
            _page.AssertSent("setNameInMenu", "name=My game");
        }

        [Fact]
        public void Questions()
        {
            Question[] questions = Call<Question[]>("questions.get", "[{\"qid\":4,\"uid\":7,\"type\":1,\"text\":\"Why?\",\"answers_num\":2}]",
                (api, cb) => api.Questions_Get(new long[] { 7, 8 }, null, 1, "nom", 20, null, cb)).ResponseData;
            // The array {7, 8} goes out as uids=7,8, and the string "nom" is sent as name_case
            // unchanged.
            _page.AssertSent("questions.get", "uids=7,8", "need_profiles=1", "name_case=nom", "count=20");
            Assert.Equal("Why?", questions.Single().text);

            // Here the reply is an object, not an array: a count and a vote list, read into Votes.
            Votes votes = Call<Votes>("questions.getAnswerVotes", "{\"count\":1,\"vote\":[{\"vid\":5,\"voter_id\":8,\"date\":\"2\",\"name\":\"Bo\"}]}",
                (api, cb) => api.Questions_GetAnswerVotes(7, 3, null, 0, null, null, cb)).ResponseData;
            // need_profiles=0 is still sent for the value 0.
            _page.AssertSent("questions.getAnswerVotes", "uid=7", "aid=3", "need_profiles=0");
            Assert.Equal(8, votes.vote.Single().voter_id);
        }

        [Fact]
        public void Common()
        {
            Assert.Equal("1", Call<string>("isAppUser", "\"1\"", (api, cb) => api.IsAppUser(cb)).ResponseData);
            // IsAppUser is given no user id, yet the request carries uid=0.
            _page.AssertSent("isAppUser", "uid=0");

            // With an int? target, the number 250 comes back as a value, not null.
            Assert.Equal(250, Call<int?>("getUserBalance", "250", (api, cb) => api.GetUserBalance(cb)).ResponseData);

            // The server's 9 must equal NotificationsAccess | MusicAccess, so those two flags
            // together make 9.
            Assert.Equal(UserSettings.NotificationsAccess | UserSettings.MusicAccess,
                Call<UserSettings>("getUserSettings", "9", (api, cb) => api.GetUserSettings(cb)).ResponseData);

            Assert.Equal(new long[] { 1, 2 }, Call<long[]>("getGroups", "[1,2]", (api, cb) => api.GetGroups(cb)).ResponseData);
            // is_closed arrives as the JSON string "0".
            GroupInfo[] groups = Call<GroupInfo[]>("getGroupsFull", "[{\"gid\":1,\"name\":\"Club\",\"photo\":\"p\",\"is_closed\":\"0\"}]",
                (api, cb) => api.GetGroupsFull(cb)).ResponseData;
            Assert.Equal("Club", groups.Single().name);

            Profile[] profiles = Call<Profile[]>("getProfiles", "[{\"uid\":7,\"first_name\":\"Ivan\",\"last_name\":\"Petrov\"}]",
                (api, cb) => api.GetProfiles(new long[] { 7 }, ProfileFields.first_name | ProfileFields.last_name, cb)).ResponseData;
            // The flags first_name | last_name become fields=first_name,last_name.
            _page.AssertSent("getProfiles", "uids=7", "fields=first_name,last_name");
            Assert.Equal("Petrov", profiles.Single().last_name);
        }

        [Fact]
        public void Secure()
        {
            Assert.Equal(100, Call<long>("secure.getAppBalance", "100", (api, cb) => api.Secure_GetAppBalance("d1", 42, cb)).ResponseData);
            // The first two arguments go out as d=d1 and random=42.
            _page.AssertSent("secure.getAppBalance", "d=d1", "random=42");

            long[] sent = Call<long[]>("secure.sendNotification", "[5,6]",
                (api, cb) => api.Secure_SendNotification("d1", 43, new long[] { 5, 6 }, "Your turn", cb)).ResponseData;
            // A fresh random, 43, for the second secure call; the uids array is comma-joined.
            _page.AssertSent("secure.sendNotification", "random=43", "uids=5,6", "message=Your turn");
            Assert.Equal(new long[] { 5, 6 }, sent);
        }

        [Fact]
        public void Execute()
        {
            Response<object> response = Call<object>("execute", "[1,2]", (api, cb) => api.Execute_Execute(5, "own", "3.0", "return [1,2];", cb));
            // The code text, with its space, brackets and semicolon, reaches the server unchanged
            // after decoding, and app_id carries the 5.
            _page.AssertSent("execute", "app_id=5", "code=return [1,2];");
            // The caller's v replaces the default one, and the only sig is the request's own.
            VkStub.ApiRequest request = _page.Server.Requests[_page.Server.Requests.Count - 1];
            Assert.Equal(new[] { "3.0" }, request.Parameters.Where(p => p.Key == "v").Select(p => p.Value));
            Assert.Single(request.Parameters, p => p.Key == "sig");
            // RawJson is the payload the server wrapped in its callback, without the callback
            // itself.
            Assert.Equal("{\"response\":[1,2]}", response.RawJson);
        }

        [Fact]
        public void Language_GetValues()
        {
            Response<object> response = Call<object>("language.getValues", "[{\"key\":\"hello\",\"value\":\"Hi\",\"locale\":\"en\"}]",
                (api, cb) => api.Language_GetValues(5, "own", "3.0", 1, new[] { " hello ", "bye" }, null, cb));
            // The key " hello " goes out trimmed, so keys=hello,bye.
            _page.AssertSent("language.getValues", "keys=hello,bye", "language=1");
            // With object as the data type, only the raw JSON is checked.
            Assert.Contains("\"value\":\"Hi\"", response.RawJson);
        }

        [Fact]
        public void Photos()
        {
            Album[] albums = Call<Album[]>("photos.getAlbums", "[{\"aid\":3,\"owner_id\":7,\"title\":\"Sea\",\"size\":4}]",
                (api, cb) => api.Photos_GetAlbums(7, new long[] { 3 }, cb)).ResponseData;
            // A one-element array goes out with no comma: aids=3.
            _page.AssertSent("photos.getAlbums", "uid=7", "aids=3");
            Assert.Equal("Sea", albums.Single().title);

            Photo[] photos = Call<Photo[]>("photos.getById", "[{\"pid\":10,\"aid\":3,\"owner_id\":1,\"src\":\"s\"}]",
                (api, cb) => api.Photos_GetById(new long[] { 1, 2 }, new long[] { 10, 20 }, cb)).ResponseData;
            // Owner ids and photo ids are paired by position: (1, 10) and (2, 20) give
            // photos=1_10,2_20.
            _page.AssertSent("photos.getById", "photos=1_10,2_20");
            Assert.Equal(10, photos.Single().pid);
        }

        [Fact]
        public void Activity_GetNews_cuts_the_leading_count()
        {
            // Leading count 2, then two items; the result keeps both items in order and drops the
            // count.
            ActivityNews[] news = Call<ActivityNews[]>("activity.getNews", "[2,{\"uid\":8,\"timestamp\":1000,\"text\":\"Playing\"},{\"uid\":9,\"timestamp\":1001,\"text\":\"Away\"}]",
                (api, cb) => api.Activity_GetNews(900, 0, 2, cb)).ResponseData;
            _page.AssertSent("activity.getNews", "timestamp=900", "offset=0", "count=2");
            Assert.Equal(new[] { "Playing", "Away" }, news.Select(n => n.text));

            // A reply of just the count again gives an empty array.
            Assert.Empty(Call<ActivityNews[]>("activity.getNews", "[0]", (api, cb) => api.Activity_GetNews(900, 0, 2, cb)).ResponseData);
        }

        [Fact]
        public void Wall()
        {
            ProfilePost post = Call<ProfilePost>("wall.savePost", "{\"post_hash\":\"h1\",\"photo_src\":\"http://p\"}",
                (api, cb) => api.Wall_SavePost(7, null, 12, "Record!", cb)).ResponseData;
            // photo_id takes the 12; the null second argument is not checked.
            _page.AssertSent("wall.savePost", "wall_id=7", "photo_id=12", "message=Record!");
            Assert.Equal("h1", post.post_hash);
        }

        [Fact]
        public void SMS_prefix()
        {
            // The server keeps no state between the two calls, so the get's answer is only its own
            // canned reply.
            Assert.Equal(1, Call<int>("setSMSPrefix", "1", (api, cb) => api.SMS_SetSMSPrefix("game", cb)).ResponseData);
            _page.AssertSent("setSMSPrefix", "prefix=game");
            Assert.Equal("game", Call<string>("getSMSPrefix", "\"game\"", (api, cb) => api.SMS_GetSMSPrefix(cb)).ResponseData);
        }

        [Fact]
        public void Offers()
        {
            Assert.Equal(1, Call<int>("offers.edit", "1", (api, cb) => api.Offers_Edit("Trade", cb)).ResponseData);
            // The message is the only parameter checked.
            _page.AssertSent("offers.edit", "message=Trade");
        }

        [Fact]
        public void Video()
        {
            SearchedVideo[] videos = Call<SearchedVideo[]>("video.search", "[{\"id\":5,\"title\":\"Goal\",\"owner_id\":7,\"duration\":30,\"date\":1}]",
                (api, cb) => api.Video_Search(5, "own", "3.0", "goal", 2, null, 10, null, cb)).ResponseData;
            // The version argument goes out as v=3.0.
            _page.AssertSent("video.search", "q=goal", "sort=2", "count=10", "v=3.0");
            Assert.Equal("Goal", videos.Single().title);
        }

        [Fact]
        public void Places()
        {
            Place[] places = Call<Place[]>("places.getById", "[{\"pid\":4,\"title\":\"Park\",\"latitude\":55,\"longtitude\":37}]",
                (api, cb) => api.Places_GetById(new long?[] { 4, 5 }, cb)).ResponseData;
            _page.AssertSent("places.getById", "places=4,5");
            // longtitude is read as a number, 37 from the reply.
            Assert.Equal(37, places.Single().longtitude);
        }

        [Fact]
        public void Pages()
        {
            Page page = Call<Page>("pages.get", "{\"pid\":2,\"group_id\":30,\"title\":\"Rules\",\"source\":\"text\"}",
                (api, cb) => api.Pages_Get(2, 30, 1, cb)).ResponseData;
            // The second argument, 30, goes out under gid and the third as need_html=1.
            _page.AssertSent("pages.get", "pid=2", "gid=30", "need_html=1");
            Assert.Equal("Rules", page.title);
        }
    }
}
