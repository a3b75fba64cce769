/*
 * Runs a callback once after a delay: StartPolling arms a Windows Forms timer, and the timer's
 * first tick calls the stored callback and then stops the timer.
 */
using System;
using System.Windows.Forms;

namespace Polling
{
	internal class PollingTimer
	{
		public delegate void StepCallback();

		private Timer _timer;
		private StepCallback _callback;

		public PollingTimer()
		{
			_timer = new Timer();
			_timer.Tick += new EventHandler(OnTimerTick);
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			if (_callback != null)
			{
				_callback();
			}
			_timer.Stop();
		}

		public void StartPolling(int interval, StepCallback callback)
		{
			_timer.Interval = interval;
			_callback = callback;
			_timer.Start();
		}
	}
}
