using System;
using Obrabex.Common.Crypto;

namespace Obrabex.Sdx.Controls.SharedUI
{
	/// <summary>
	///   Contains the Secure DX security details       
	/// </summary>
	public class LoginEventArgs : EventArgs, IDisposable
	{
		private bool _disposed;

		///<summary>Initialises the LoginEventArgs</summary>
		///<param name="userid">The principal's userid</param>
        ///<param name="password">The principal's password</param>
		public LoginEventArgs(string userid, Secret password)
		{
			// Null or empty user IDs throw ArgumentException and a null password throws
			// ArgumentNullException, so both properties are always set after construction.
			if (string.IsNullOrEmpty(userid)) { throw new ArgumentException("Invalid userid"); }
            if (password == null) { throw new ArgumentNullException("password"); }
			UserId = userid;
			Password = password;
		}

		///<summary>Gets and sets the password</summary>
        public Secret Password
        {
            get;
            private set;
        }

		///<summary>Gets and sets the userid</summary>
        public string UserId
        {
            get;
            private set;
        }

        /// <summary>
        ///   Called when the object is disposed of.
        /// </summary>
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                // Disposing these event data also disposes the Secret they carry, so handlers must
                // not keep Password beyond that.
                if (disposing && Password != null) { Password.Dispose(); }
            }
        }
	}
}
