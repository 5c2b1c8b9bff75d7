// Stand-in for BestHTTP (the HTTP client): an HTTPRequest sends a real request with
// System.Net.Http in the background; its callback runs on the main thread during a later frame
// (on the stand-in engine's Host.Tick), with the response, or with null when the request failed
// (no connection, refused, timed out), the request's State and Exception telling why.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;

namespace BestHTTP
{
    public enum HTTPMethods
    {
        Get
    }

    public enum HTTPRequestStates
    {
        /// <summary>Made and not sent yet.</summary>
        Initial,
        /// <summary>Sent; no answer delivered yet.</summary>
        Processing,
        /// <summary>The server answered (any status code).</summary>
        Finished,
        /// <summary>No answer: the connection failed or was refused (see Exception).</summary>
        Error,
        /// <summary>No answer within the timeout.</summary>
        TimedOut
    }

    public delegate void OnRequestFinishedDelegate(HTTPRequest originalRequest, HTTPResponse response);

    public class HTTPRequest
    {
        static readonly HttpClient client = new HttpClient();
        static readonly object gate = new object();
        static readonly List<HTTPRequest> delivered = new List<HTTPRequest>();
        static readonly HashSet<HTTPRequest> inFlight = new HashSet<HTTPRequest>();
        static int generation;
        static bool hooked;

        static HTTPRequest()
        {
            Host.ResetHooks += OnReset;
        }

        int sentFrame;
        HTTPRequestStates outcomeState;
        HTTPResponse outcomeResponse;
        Exception outcomeException;

        public HTTPRequest(Uri uri, HTTPMethods methodType, OnRequestFinishedDelegate callback)
        {
            Uri = uri;
            MethodType = methodType;
            Callback = callback;
            State = HTTPRequestStates.Initial;
        }

        public Uri Uri { get; private set; }
        public HTTPMethods MethodType { get; private set; }
        public OnRequestFinishedDelegate Callback { get; set; }
        public HTTPRequestStates State { get; private set; }

        /// <summary>Why the request got no answer (State Error or TimedOut); null otherwise.</summary>
        public Exception Exception { get; private set; }

        public HTTPResponse Response { get; private set; }

        /// <summary>Sends the request; a request that has finished may be sent again. The callback comes in a later frame.</summary>
        public HTTPRequest Send()
        {
            if (State == HTTPRequestStates.Processing)
            {
                Debug.LogWarning("BestHTTP: " + Uri + " is already being sent");
                return this;
            }
            State = HTTPRequestStates.Processing;
            Exception = null;
            Response = null;
            sentFrame = Time.frameCount;
            lock (gate)
            {
                inFlight.Add(this);
                if (!hooked)
                {
                    Host.Tick += Deliver;
                    hooked = true;
                }
            }
            int myGeneration = generation;
            var message = new HttpRequestMessage(new HttpMethod(MethodType.ToString().ToUpperInvariant()), Uri);
            Task.Run(() => Run(message, myGeneration));
            return this;
        }

        async Task Run(HttpRequestMessage message, int myGeneration)
        {
            HTTPRequestStates state;
            HTTPResponse response = null;
            Exception error = null;
            try
            {
                using (HttpResponseMessage answer = await client.SendAsync(message).ConfigureAwait(false))
                {
                    byte[] data = await answer.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
                    response = new HTTPResponse((int)answer.StatusCode, data);
                    state = HTTPRequestStates.Finished;
                }
            }
            catch (TaskCanceledException e)
            {
                error = e;
                state = HTTPRequestStates.TimedOut;
            }
            catch (Exception e)
            {
                error = e;
                state = HTTPRequestStates.Error;
            }
            finally
            {
                message.Dispose();
            }
            lock (gate)
            {
                if (myGeneration != generation) return;
                outcomeState = state;
                outcomeResponse = response;
                outcomeException = error;
                delivered.Add(this);
            }
        }

        /// <summary>On the main thread, once a frame: hands finished requests to their callbacks.</summary>
        static void Deliver()
        {
            List<HTTPRequest> due;
            lock (gate)
            {
                due = delivered.FindAll(r => r.sentFrame < Time.frameCount);
                delivered.RemoveAll(due.Contains);
                inFlight.ExceptWith(due);
            }
            foreach (HTTPRequest r in due)
            {
                r.State = r.outcomeState;
                r.Response = r.outcomeResponse;
                r.Exception = r.outcomeException;
                if (r.Exception != null) Debug.LogWarning("BestHTTP: " + r.Uri + " failed: " + r.Exception.Message);
                if (r.Callback == null) continue;
                try { r.Callback(r, r.Response); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        static void OnReset()
        {
            lock (gate)
            {
                generation++;
                foreach (HTTPRequest r in inFlight) r.State = HTTPRequestStates.Initial;
                inFlight.Clear();
                delivered.Clear();
                hooked = false;
            }
        }
    }

    /// <summary>The server's answer.</summary>
    public class HTTPResponse
    {
        internal HTTPResponse(int statusCode, byte[] data)
        {
            StatusCode = statusCode;
            this.data = data ?? new byte[0];
        }

        public int StatusCode { get; private set; }

        readonly byte[] data;

        /// <summary>The body read as UTF-8 text.</summary>
        public string DataAsText { get { return Encoding.UTF8.GetString(data).TrimStart('\uFEFF'); } }
    }
}
