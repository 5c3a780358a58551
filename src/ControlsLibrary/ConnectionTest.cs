/*
 * Checks in the background whether the service can be reached, by opening an anonymous
 * ServiceConnection on a BackgroundWorker and pinging it. Run reports Connecting at once. When the
 * worker completes, it reports Failed, keeping the error in ConnectionException, or Connected.
 */
using System;
using System.ComponentModel;
using Obrabex.Common.Crypto;
using Obrabex.Sdx.ClientServer.CSLib;

namespace Obrabex.Sdx.ControlsLibrary
{
    public class ConnectionTest
    {
        public event UpdateConnection ConnectionUpdate;

        public Exception ConnectionException { get; private set; }

        private readonly BackgroundWorker m_testConnectionWorker = new BackgroundWorker();

        public ConnectionTest()
        {
            m_testConnectionWorker.RunWorkerCompleted += TestConnectionWorkerComplete;
            m_testConnectionWorker.DoWork += TestConnectionDoWork;
        }

        public bool Run()
        {
            // Only one test runs at a time; a call while the worker is busy returns false and
            // raises no event.
            if (m_testConnectionWorker.IsBusy)
            {
                return false;
            }

            if (ConnectionUpdate != null)
                ConnectionUpdate.Invoke(TestConnectionState.Connecting);

            m_testConnectionWorker.RunWorkerAsync();
            return true;
        }

        private void TestConnectionWorkerComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // An exception thrown by the connection or Ping arrives here as e.Error. A later
            // successful run leaves an earlier ConnectionException in place.
            if (e.Error != null)
            {
                ConnectionException = e.Error;
                if (ConnectionUpdate != null)
                {
                    ConnectionUpdate.Invoke(TestConnectionState.Failed);
                    return;
                }
            }

            if (ConnectionUpdate != null)
            {
                ConnectionUpdate.Invoke(TestConnectionState.Connected);
            }                
        }

        private void TestConnectionDoWork(object sender, DoWorkEventArgs e)
        {
            DoConnectionTest();
        }

        private void DoConnectionTest()
        {
            using (var cp = new ServiceConnection(null, "anonymous@user", Secret.FromString("anonymous")))
            {
                cp.Ping();
            }
        }
    }
}
