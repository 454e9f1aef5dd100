/*
 * Wraps a DataReceiver for callers that only need the latest pitch and roll. Gyro_Start builds the
 * receiver, subscribes Receiver_GyroSensor to its event and runs its read loop on a new thread, so
 * the last-value fields are written from that thread. Gyro_Quit must follow Gyro_Start: it stops
 * the loop and waits for the thread to finish.
 */
using System;
using UnityEngine;
using System.Threading;


namespace MIRITIA.SerialLibrary
{
	public class GyroController
	{
		/// LOG string
		private const string m_log_yellow = "#ffff00";
		private const string m_log_lime = "#00ff00";
		private const string m_log_blue = "#0000ff";
		private const string m_log_hotpink = "#ff69b4";
		private const string m_log_MediumVioletRed = "#c71585";
		private const string m_log_OrangeRed = "#ff4500";

		/// Receiver instance
		private DataReceiver m_receiver;

		/// serial com thread
		private Thread m_thread;

		/// display receive data
		private float m_lastPitch;
		private float m_lastRoll;

		public float LastPitch
		{
			get{ return m_lastPitch; }
		}
		public float LastRoll
		{
			get{ return m_lastRoll; }
		}

		/// <summary>
		/// Start Gyro plugin.
		/// </summary>
		public void Gyro_Start ()
		{
			// create receiver instance
			m_receiver = new DataReceiver ();

			// event(commincation with Receiver)
			m_receiver.m_GyroVector += new Action<float , float > (Receiver_GyroSensor);

			// 建置 Gyro thread 啟動子執行緒
			m_thread = new Thread ( m_receiver.Thread_Start );
			m_thread.Start ();
		}

		/// event call back
		private void Receiver_GyroSensor(float inputPitch, float inputRoll)
		{
			m_lastPitch = inputPitch;
			m_lastRoll = inputRoll;
		}

		public void Gyro_Quit()
		{
			m_receiver.m_thread_go = false;
			m_receiver.Stop ();
			// Join blocks until the worker leaves Thread_Start, which can take up to the port's
			// read timeout after the flag is cleared.
			m_thread.Join ();

			PrintLog ("Program QUIT : " + m_thread.ThreadState);
		}

		private void PrintLog(object message)
		{
			Debug.Log ("<color=" + m_log_hotpink + ">" + message + "</color>");
		}
	}
}
