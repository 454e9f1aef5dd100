/*
 * Reads orientation samples from a serial device and turns them into pitch and roll relative to a
 * captured center. The constructor loads the port, baud and limit values from a text config file,
 * and writes a file with the defaults if none exists. Thread_Start opens the port through
 * Serial_Start, then reads lines with getData, parses them, subtracts the calibrated center and
 * raises m_GyroVector. Stop clears m_thread_go, which the loop checks after each read or read
 * timeout before closing the port.
 */
using System;
using System.IO.Ports;
using UnityEngine;

namespace MIRITIA.SerialLibrary
{
    public class DataReceiver
    {
        /// <summary>
        /// This loop flag is shared with the thread running Thread_Start. The constructor sets it
        /// true, but Thread_Start overwrites it with the result of opening the port, and Stop
        /// clears it.
        /// </summary>
        public bool m_thread_go;
        /// port name
        private string m_Port = "COM8";
        /// Buad 
        private string m_Baud = "115200";
        /// serial data receive,send
        private SerialPort m_serial;

        #region DATAPACKAGE
        /// pitch , roll
        public float m_pitchCenter;
        /// <summary>
        /// Both centers start at zero and are captured from the current readings when calibration
        /// fires. Every later sample is reported as its raw value minus these.
        /// </summary>
        public float m_rollCenter;

        /// if serial connect  
        public bool m_ConnectStatus;

        /// The event will send the data by from serial port
        /// return values  
        /// return pitch roll
        public event Action<float , float> m_GyroVector;

        /// <summary>
        /// These hold the latest centered values. They are written by the read loop and are also
        /// the source that calibration copies into the centers.
        /// </summary>
        public float m_pitch = 0;
        public float m_roll = 0;

        /// pitch max value
        public float m_pitchMaxLeft = 15f;
        /// <summary>
        /// The limits are read from the config file, or written to it as defaults when it is
        /// absent. In this file they are only stored and never applied to the readings.
        /// </summary>
        public float m_pitchMaxRight = -9f;

        /// roll max value 
        public float m_rollMaxUp = 15f;
        public float m_rollMaxDown = -9f;

        /// serial data preview by real time
        public string[] m_sdata_preview = new string[5];

        /// Calibration flag
        public bool m_Calibration = false;

        #endregion

        public DataReceiver()
        {
            m_thread_go = true;

            // 讀取實際Serial Port & Baud
            Serial_Port_Config_Read();
        }

        /// <summary>
        /// 讀取 Serial Port & Baud
        /// </summary>
        private void Serial_Port_Config_Read()
        {
            string plugin_config_path = "Serial Config.txt";
            string serialportconfiginfo = "PORT=";
            string serialbaudconfiginfo = "BAUD=";
            string serialpitchmaxleftinfo = "PitchMaxLeft=";
            string serialpitchmaxrightinfo = "PitchMaxRight=";
            string serialrollmaxupinfo = "RollMaxUp=";
            string serialrollmaxdowninfo = "RollMaxDown=";
            if(System.IO.File.Exists(plugin_config_path))
            {
                string[] plugin_config = System.IO.File.ReadAllLines(plugin_config_path);
                for(int i = 0 ; i < plugin_config.Length ; i ++)
                {
                    // Keys are matched case-sensitively by substring, in this order. The value is
                    // the second '='-separated piece, trimmed, so the line "BAUD= 9600" sets
                    // m_Baud to "9600".
                    if(plugin_config[i].IndexOf("PORT") >= 0)
                    {
                        string[] serial_port_config = plugin_config[i].Split('=');
                        m_Port = serial_port_config[1].Trim();
                    }
                    else if(plugin_config[i].IndexOf("BAUD") >= 0)
                    {
                        string[] serial_baud_config = plugin_config[i].Split('=');
                        m_Baud = serial_baud_config[1].Trim();
                    }
                    else if(plugin_config[i].IndexOf("PitchMaxLeft") >= 0)
                    {
                        string[] pitchmaxleft_config = plugin_config[i].Split('=');
                        m_pitchMaxLeft = float.Parse(pitchmaxleft_config[1].Trim());
                    }
                    else if(plugin_config[i].IndexOf("PitchMaxRight") >= 0)
                    {
                        string[] pitchmaxright_config = plugin_config[i].Split('=');
                        m_pitchMaxRight = float.Parse(pitchmaxright_config[1].Trim());
                    }
                    else if(plugin_config[i].IndexOf("RollMaxUp") >= 0)
                    {
                        string[] rollmaxup_config = plugin_config[i].Split('=');
                        m_rollMaxUp = float.Parse(rollmaxup_config[1].Trim());
                    }
                    else if(plugin_config[i].IndexOf("RollMaxDown") >= 0)
                    {
                        string[] rollmaxdown_config = plugin_config[i].Split('=');
                        m_rollMaxDown = float.Parse(rollmaxdown_config[1].Trim());
                    }
                }

            }
            else
            {
                // With no file present, each key is joined with its current default, such as
                // "PORT=COM8". The six lines are then written so they can be edited for the next
                // run.
                serialportconfiginfo += m_Port;
                serialbaudconfiginfo += m_Baud;
                serialpitchmaxleftinfo += m_pitchMaxLeft.ToString();
                serialpitchmaxrightinfo += m_pitchMaxRight.ToString();
                serialrollmaxupinfo += m_rollMaxUp.ToString();
                serialrollmaxdowninfo += m_rollMaxDown.ToString();
                System.IO.File.Create( plugin_config_path ).Close();
                System.IO.File.WriteAllLines(plugin_config_path , new string[]{serialportconfiginfo , serialbaudconfiginfo , serialpitchmaxleftinfo , serialpitchmaxrightinfo , serialrollmaxupinfo , serialrollmaxdowninfo});
            }
        }

        /// <summary>
        /// serial start
        /// </summary>
        /// <param name="port"> key in port </param>
        /// <param name="baud"> key in baud rate </param>
        public bool Serial_Start ( string port, int baud = 19200 )
        {
            // 宣告SerialPort類別並用相關參數來初始化
            try {
                // A port is created and opened only on the first call. Later calls keep the
                // existing object and just report whether it is open.
                if ( m_serial == null ) {
                    m_serial = new SerialPort ();
                    m_serial.PortName = port;
                    m_serial.BaudRate = baud;
                    m_serial.DataBits = 8;      // Default
                    m_serial.Parity = Parity.None; // Default
                    m_serial.StopBits = StopBits.One;  // Default
                    m_serial.ReadTimeout = 500;  // ReadLine ends with a TimeoutException, so Stop is seen without data
                    m_serial.Open ();

                    m_ConnectStatus = true;
                }
            } catch ( System.Exception e ) when ( e is System.IO.IOException || e is UnauthorizedAccessException || e is ArgumentException ) {
                // Serial通訊異常錯誤訊息（沒有Serial使用）
                Debug.Log (e.Message);
                // Open failures, such as a missing port, a port in use or a bad name, come back as
                // false. Thread_Start then skips the read loop.
                m_ConnectStatus = false;
                return false;
            }
            return m_serial.IsOpen;
        }

        ///The method is the start thread will be read data by serial port
        public void Thread_Start()
        {
            // The baud default of Serial_Start is not used here, because the configured string is
            // parsed instead. Calibration is armed before reading, so the first center comes from
            // live data.
            m_thread_go = Serial_Start( m_Port , int.Parse( m_Baud ) );
            m_Calibration = true;
            if (m_thread_go)
            {
                string sdata;
                int data_state = 0; //  0:正數 | 1:負數 | 2:緩衝中
                bool negative_flag = false;
                int preview_pos = 0;
                while (m_thread_go)
                {
                    try
                    {
                        sdata = getData();
                        if ( sdata != "" ) {
                            // Only preview slots 0 to 2 are written, cycling every three lines. On
                            // the third line, calibration copies m_pitch and m_roll, which still
                            // hold the previous line's raw values because the centers are zero.
                            // The current line is then centered against them.
                            m_sdata_preview[preview_pos ++] = sdata;
                            if(preview_pos == 3)
                            {
                                preview_pos = 0;
                                if(m_Calibration)
                                {
                                    // pitch center = serial data
                                    m_pitchCenter = m_pitch;
                                    // roll center = serial data
                                    m_rollCenter = m_roll;
                                    m_Calibration = false;
                                }
                            }
                            
                            // A line is expected as "roll,pitch", and a '*' in the roll field is
                            // removed before parsing. For example, "*3.5,-2.0" with roll center
                            // 1.0 and pitch center 0.5 gives m_roll 2.5 and m_pitch -2.5.
                            string[] pos = sdata.Split( ',' );

                            if ( pos[0].IndexOf ('*') != -1 )
                            {
                                data_state = 0;
                                negative_flag = false;
                                pos[0] = pos[0].Replace ( "*" , string.Empty );
                            }
                            else if ( pos[0].IndexOf ('-') != -1 )
                            { 
                                data_state = 1;
                                negative_flag = true;
                            }
                            


                            float roll = float.Parse ( pos[0] );
                            float pitch = float.Parse ( pos[1] );

                            m_pitch = pitch - m_pitchCenter;
                            m_roll = roll - m_rollCenter;

                            // 驅動event
                            m_GyroVector (m_pitch, m_roll);
                        
                        }
                    }
                    catch (TimeoutException ex )
                    {
                        // A read timeout is how an idle loop notices Stop. With the flag cleared,
                        // the port is closed here, and the while condition then ends the loop.
                        if (!m_thread_go){
                            ClosePort();
                        }
                    }
                    catch ( System.Exception e ) when ( e is FormatException || e is IndexOutOfRangeException )
                    {
                        // a partial line (as right after the port opens): skip it
                    }
                    catch ( System.Exception e )
                    {
                        // the device is gone (IOException, ObjectDisposedException, or an
                        // ArgumentOutOfRangeException from inside ReadLine on a hang-up): log it and
                        // stop reading, as when the port is missing
                        Debug.Log (e.Message);
                        m_ConnectStatus = false;
                        m_thread_go = false;
                    }
                }
                // This runs after the loop ends for any reason, including when the last catch
                // clears the flag.
                ClosePort();

            }
        }

        /// <summary>
        /// The method is get the current serial port data "return string"
        /// </summary>
        private string getData()
        {
            // When the port is closed or the loop is stopping, an empty string is returned without
            // reading, and the loop treats it as no data. Otherwise ReadLine blocks for up to
            // ReadTimeout.
            string sdata = "";
            if ( m_serial.IsOpen && m_thread_go) {
                sdata = m_serial.ReadLine ();
            }

            return sdata;
        }

        /// <summary>
        /// close port
        /// </summary>
        private bool ClosePort()
        {
            try
            {
                // Close errors are written to the console rather than to Unity's log, and are
                // reported as false.
                m_serial.Close();
            }
            catch ( System.Exception e )
            {
                System.Console.WriteLine(e.ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stop thread
        /// </summary>
        public void Stop(){
            // This only clears the flag. The worker exits after its current ReadLine returns or
            // times out, so stopping can take up to the read timeout.
            m_thread_go = false;
        }
    }
}
