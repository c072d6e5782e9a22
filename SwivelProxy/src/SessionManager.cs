using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;

namespace com.cydalix.authprovider
{
    /// <summary>
    /// The session manager is used to hook session ids with security strings in order to obtain unique
    /// images. It harnesses a singleton pattern.
    /// </summary>
    public class SessionManager
    {
        /// <summary>
        /// The singleton instance of a session manager.
        /// </summary>
        private static readonly SessionManager instance = new SessionManager();

        /// <summary>
        /// The singleton instance of a session manager.
        /// </summary>
        public static SessionManager Instance => instance;

        /// <summary>
        /// The mapping between a session ID and a security string is recorded within the following
        /// dictionary.
        /// </summary>
        private readonly ConcurrentDictionary<string, Session> sessions = new ConcurrentDictionary<string, Session>();

        /// <summary>
        /// Construction is always private to guarantee singleton.
        /// </summary>
        private SessionManager()
        {
        }

        /// <summary>
        /// A new session is mapped unambiguously against a security string of digits.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="secString"></param>
        public void AddSession(string sessionId, string secString)
        {
            // The indexer overwrites, so adding an existing session ID replaces its security
            // string and creation time.
            sessions[sessionId] = new Session(sessionId, secString);
        }

        /// <summary>
        /// Remove an existing session from the current list of maintained security strings.
        /// Note that failure to call this will ultimately leak memory as it is not achanged
        /// within any housekeeping routines.
        /// </summary>
        /// <param name="sessionId"></param>
        public void RemoveSession(string sessionId)
        {
            Session lRemoved;
            // Removing an unknown session ID is a no-op.
            sessions.TryRemove(sessionId, out lRemoved);
        }

        /// <summary>
        /// Retrieve the security string corresponding to a session ID.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <returns></returns>
        public string GetSecurityString(string sessionId)
        {
            Session lSession;
            // Returns null when the session is unknown.
            return sessions.TryGetValue(sessionId, out lSession) ? lSession?.SecurityString : null;
        }

        public bool HasSession(string sessionId)
        {
            return sessions.ContainsKey(sessionId);
        }

        private class Session
        {
            public string SessionId { get; }
            public string SecurityString { get; }
            public DateTime Created { get; }

            public Session(string sessionId, string secString)
            {
                SessionId = sessionId;
                SecurityString = secString;
                Created = DateTime.Now;
            }
        }

        /// <summary>
        /// Logger.
        /// </summary>
        private static Logger logger = Logger.DefaultLogger;

        /// <summary>
        /// Retrieve a specific digit.
        /// </summary>
        /// <param name="sessionId"></param>
        /// <param name="padno"></param>
        /// <returns></returns>
        public char GetDigit(string sessionId, string padno)
        {
            string lSecurityString = GetSecurityString(sessionId);
            if (lSecurityString == null)
            {
                logger.LogDebug("No security string found: using blank digit");
                // The value 'q' selects the "Digitq" resource, which GetImage uses as the blank
                // key image.
                return 'q'; // use blank character
            }

            // The key's digit is taken from where padno is found in the security string, not from
            // padno's own value.
            int lKeyCode = lSecurityString.IndexOf(padno);
            if (lKeyCode < 0)
            {
                logger.LogDebug("Unable to find \"" + padno + "\" in security string: using blank digit");
                return 'q';
            }

            // This converts the zero-based position into a displayed digit that wraps once.
            // Position 0 gives '1', position 8 gives '9' and position 9 gives '0'.
            lKeyCode = lKeyCode + 1;
            if (lKeyCode > 9)
            {
                lKeyCode = lKeyCode - 10;
            }

            // This is the format at the server, and we must preserve it.
            return (char)('0' + lKeyCode);
        }

        /// <summary>
        /// Returns null when the resource is missing or is not an image. The pinpad page treats
        /// null as a reason to query the server instead.
        /// </summary>
        public Image GetImage(string sessionId, string padno)
        {
            char lDigit = GetDigit(sessionId, padno);

            var lResourceName = "Digit" + lDigit;
            // The resource name is "Digit" plus the character, for example "Digit7" or "Digitq".
            var lDigitResource = Properties.Resources.ResourceManager.GetObject(lResourceName);
            if (lDigitResource == null)
            {
                logger.LogError($"Unable to locate resource {lResourceName}");
                return null;
            }

            var lDigitImage = lDigitResource as Image;
            if (lDigitImage == null)
            {
                logger.LogError($"The resource {lResourceName} is of type {lDigitResource.GetType()}");
                return null;
            }

            return lDigitImage;
        }
    }
}
