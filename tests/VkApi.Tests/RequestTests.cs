/*
 * Tests for the request path shared by every API call, run against the shared app page and its
 * stub API server. Each test sets canned replies on the server, sends calls through
 * Vk.Instance.Api and runs the page loop until the callback fires. Some tests then read the
 * server's recorded requests back to check what was sent. The server and Vk.Instance are shared by
 * the whole collection and the collection runs one test at a time, so any server setting a test
 * changes is put back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolneLia.Utilities.Silverlight;
using VkApi.DataTypes;
using VkStub;
using Xunit;

namespace VkApi.Tests
{
    /// <summary>
    /// What every API call rests on: signing, the reply's way back, errors and spacing in time.
    /// </summary>
    [Collection("Page")]
    public class RequestTests
    {
        private readonly PageFixture _page;

        public RequestTests(PageFixture page)
        {
            _page = page;
        }

        [Fact]
        public void DirectRequest_hands_back_its_id_and_the_raw_reply()
        {
            _page.Server.Replies["some.method"] = "{\"ok\":1}";
            long repliedId = 0;
            string json = null;
            // The handler only records the id and the raw text, and the loop below waits until
            // json is set.
            ApiResponse_Handler handler = (id, data) => { repliedId = id; json = data; };
            Vk.Instance.Api.DirectRequestCallback += handler;
            try
            {
                _page.Activate();
                long requestId = Vk.Instance.Api.DirectRequest("some.method", new[] { new Parameter("x", "1") });
                _page.RunUntil(() => json != null);
                Assert.Equal(requestId, repliedId);
            }
            finally
            {
                // Removed in finally so that later direct requests in other tests do not write
                // into this test's locals.
                Vk.Instance.Api.DirectRequestCallback -= handler;
            }
            _page.AssertSent("some.method", "x=1");
            // The server's canned body comes back wrapped under a response key, unparsed.
            Assert.Equal("{\"response\":{\"ok\":1}}", json);
        }

        [Fact]
        public void Error_replies_give_IsError_with_the_code()
        {
            // No reply is registered for notes.restoreComment here, and the stub answers with
            // error code 3, naming the method in request_params.
            Response<int> unknown = _page.Call<int>((api, cb) => api.Notes_RestoreComment(8, null, cb));
            Assert.True(unknown.IsError);
            Assert.Equal(3, unknown.Error.error_code);
            Assert.Contains(unknown.Error.request_params, p => p.key == "method" && p.value == "notes.restoreComment");

            _page.Server.Replies["notes.delete"] = "1";
            // The client still signs with "secret", so the server's check against "other" fails
            // and it answers with error 4.
            _page.Server.Secret = "other";
            try
            {
                Response<long> unsigned = _page.Call<long>((api, cb) => api.Notes_Delete(8, cb));
                Assert.True(unsigned.IsError);
                Assert.Equal(4, unsigned.Error.error_code);
                Assert.Equal("Incorrect signature", unsigned.Error.error_msg);
            }
            finally
            {
                // Restored even if an assertion fails, because every later call on the shared
                // server is signed with "secret".
                _page.Server.Secret = "secret";
            }
        }

        [Fact]
        public void Plus_percent_and_non_ASCII_text_arrive_unchanged_both_ways()
        {
            const string text = "a+b 100% Привет";
            // The reply's text field holds a literal "%2B", which must not be URL-decoded on the
            // way in.
            _page.Server.Replies["notes.getById"] = "{\"nid\":1,\"title\":\"a+b 100% Привет\",\"text\":\"%2B\"}";
            Response<NoteEx> response = _page.Call<NoteEx>((api, cb) => api.Notes_GetByID(1, null, null, cb));
            Assert.False(response.IsError, response.RawJson);
            Assert.Equal(text, response.ResponseData.title);
            Assert.Equal("%2B", response.ResponseData.text);

            _page.Server.Replies["notes.add"] = "5";
            Response<long> added = _page.Call<long>((api, cb) => api.Notes_Add(text, "x", null, null, cb));
            Assert.False(added.IsError, added.RawJson);
            // The outgoing title must keep its plus, percent and Cyrillic characters and must not
            // turn into spaces or escapes on the server.
            _page.AssertSent("notes.add", "title=" + text);
        }

        [Fact]
        public void RequestsComposer_spaces_calls_out_in_order_when_performed_twice()
        {
            _page.Server.Replies["notes.delete"] = "1";
            // Requests recorded by earlier tests on the shared server are skipped below by this
            // count.
            int before = _page.Server.Requests.Count;
            int replies = 0;
            ApiCallback<long> callback = r => replies++;
            RequestsComposer composer = new RequestsComposer(50);
            composer.Compose(new List<Func<long>>
            {
                () => Vk.Instance.Api.Notes_Delete(1, callback),
                () => Vk.Instance.Api.Notes_Delete(2, callback),
                () => Vk.Instance.Api.Notes_Delete(3, callback),
            });
            _page.Activate();
            DateTime start = DateTime.UtcNow;
            composer.Perform();
            // Performing twice must still yield exactly three requests, in composed order, as the
            // nid sequence below checks.
            composer.Perform();
            _page.RunUntil(() => replies == 3);

            List<ApiRequest> requests = _page.Server.Requests.Skip(before).ToList();
            Assert.Equal(new[] { "1", "2", "3" }, requests.Select(r => r["nid"]));
            // With the composer built with 50, the first request is expected at least 50 ms after
            // Perform and each later one at least 25 ms after the one before.
            Assert.True(requests[0].Received - start >= TimeSpan.FromMilliseconds(50));
            Assert.True(requests[1].Received - requests[0].Received >= TimeSpan.FromMilliseconds(25));
            Assert.True(requests[2].Received - requests[1].Received >= TimeSpan.FromMilliseconds(25));
        }

        [Fact]
        public void GetMd5String_is_lowercase_hex_of_UTF8()
        {
            // Fixed digests for an empty input and a Cyrillic input, the latter checking that the
            // text is hashed as UTF-8 bytes.
            Assert.Equal("d41d8cd98f00b204e9800998ecf8427e", MD5.GetMd5String(""));
            Assert.Equal("8a669e9418750c81ab90ae159a8ec410", MD5.GetMd5String("Привет"));
        }
    }
}
