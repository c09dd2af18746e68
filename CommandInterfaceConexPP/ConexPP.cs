using Pelrevan.Communication.VCP;
using Diagnostics.Logging.Applet;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Text;

namespace CommandInterfaceConexPP
{
	public class ConexPP
	{
		#region Constructor

		/// <summary>
		/// The resources and log are set up once per instance. The port object is created here but
		/// not opened until OpenInstrument.
		/// </summary>
		public ConexPP()
		{
			m_resManager = new ResourceManager("Pelrevan.CONEXPP.ResourceConexPP", typeof(Pelrevan.CONEXPP.ResourceConexPP).Assembly);

			m_getResourceCmdStr = m_resManager.GetString("Info_start_CMD");
			m_getResourceResponseStr = m_resManager.GetString("Info_end_CMD");
			
			// This uses the shared LogManager log. The other constructor accepts null for no
			// logging, so every log call checks m_logData.
			m_logData = LogManager.Instance.GetLog("ConexPPCommandInterface.log");

			m_COM = new VCPWrap();
		}

		/// <summary>
		/// Constructor using external log - may be NULL (for no log)
		/// </summary>
		/// <param name="logData"></param>
		public ConexPP(Log logData)
		{
			m_resManager = new ResourceManager("Pelrevan.CONEXPP.ResourceConexPP", typeof(Pelrevan.CONEXPP.ResourceConexPP).Assembly);

			m_getResourceCmdStr			= m_resManager.GetString("Info_start_CMD");
			m_getResourceResponseStr	= m_resManager.GetString("Info_end_CMD");

			m_logData = logData;
			m_COM = new VCPWrap();
		}

		#endregion Constructor

		#region Constants

		public const string QMark = "?";
		public const int SUCCESS = 0;
		public const int FAILURE = -1;

		// Controller commands keys
		public const string CMD_AC = "AC";
		public const string CMD_BA = "BA";
		public const string CMD_BH = "BH";
		public const string CMD_FRM = "FRM";
		public const string CMD_FRS = "FRS";
		public const string CMD_HT = "HT";
		public const string CMD_ID = "ID";
		public const string CMD_JR = "JR";
		public const string CMD_KI = "KI";
		public const string CMD_KP = "KP";
		public const string CMD_MM = "MM";
		public const string CMD_OH = "OH";
		public const string CMD_OR = "OR";
		public const string CMD_OT = "OT";
		public const string CMD_PA = "PA";
		public const string CMD_PR = "PR";
		public const string CMD_PT = "PT";
		public const string CMD_PW = "PW";
		public const string CMD_RS = "RS";
		public const string CMD_SA = "SA";
		public const string CMD_SE = "SE";
		public const string CMD_SL = "SL";
		public const string CMD_SP = "SP";
		public const string CMD_SR = "SR";
		public const string CMD_ST = "ST";
		public const string CMD_TB = "TB";
		public const string CMD_TE = "TE";
		public const string CMD_TH = "TH";
		public const string CMD_TP = "TP";
		public const string CMD_TS = "TS";
		public const string CMD_VA = "VA";
		public const string CMD_VE = "VE";
		public const string CMD_ZT = "ZT";

		// Bit mask for error
		private const int Error_D1 = 0x00000001;
		private const int Error_D2 = 0x00000002;
		private const int Error_D3 = 0x00000004;
		private const int Error_D4 = 0x00000008;

		private const int Error_C1 = 0x00000010;
		private const int Error_C2 = 0x00000020;
		private const int Error_C3 = 0x00000040;
		private const int Error_C4 = 0x00000080;

		private const int Error_B1 = 0x00000100;
		private const int Error_B2 = 0x00000200;
		private const int Error_B3 = 0x00000400;
		private const int Error_B4 = 0x00000800;

		private const int Error_A1 = 0x00001000;
		private const int Error_A2 = 0x00002000;
		private const int Error_A3 = 0x00004000;
		private const int Error_A4 = 0x00008000;

		#endregion Constants

		#region Private Members

		ResourceManager m_resManager;
		VCPWrap m_COM;
		private Log m_logData;
		private string m_logSource = "CommandInterface";

		private string m_getResourceCmdStr		= string.Empty;
		private string m_getResourceResponseStr = string.Empty;
		/// <summary>
		/// Every Open call uses this rate, so change it before OpenInstrument.
		/// </summary>
		public int VCP_BAUDRATE = 115200;

		#endregion Private Members

		#region Public Methods

		/// <summary>
		/// Method to Open Instrument
		/// </summary>
		/// <param name="strDeviceKey">Instrument key from device list</param>
		/// <returns>Returns 0 if no error occurs (GPIB) or greater than 0 when communication port has been opened (VCP)</returns>
		public int OpenInstrument(string strDeviceKey)
		{
			try
			{
				// This returns whatever the port wrapper returns. Exceptions are logged and turned
				// into FAILURE (-1).
				int iRetError = m_COM.Open(strDeviceKey, VCP_BAUDRATE);
				return iRetError;
			}
			catch (Exception fault)
			{
				if (m_logData != null)
				{
					m_logData.Error(m_logSource, string.Format("Exception in OpenInstrument {0}", fault.ToString()));
				}
			}
			return FAILURE;
		}

		/// <summary>
		/// Method to close instrument
		/// </summary>
		/// <returns>Returns 0 if no error occurs (GPIB) or greater than 0 when communication port has been closed (VCP)</returns>
		public int CloseInstrument()
		{
			try
			{
				// Close errors are handled the same way as in OpenInstrument: logged, then
				// reported as FAILURE.
				int iRetError = m_COM.Close();
				return iRetError;
			}
			catch (Exception fault)
			{
				if (m_logData != null)
				{
					m_logData.Error(m_logSource, string.Format("Exception in CloseInstrument {0}", fault.ToString()));
				}
			}

			return FAILURE;
		}

		/// <summary>
		/// Method to get all instruments available
		/// </summary>
		/// <returns>Returns an array of instrument names</returns>
		public string[] GetDevices()
		{
			// Static, so devices can be listed before any instance opens a port.
			return VCPWrap.GetInstruments();
		}

		/// <summary>
		/// Method to send a command 
		/// </summary>
		/// <param name="command">Command to send</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int WriteToInstrument(string command, ref string response, int stage)
		{
			// Upper-casing happens before every check below, so lower-case input is matched the
			// same way. The checks use Contains, so a code anywhere in the string counts, not only
			// at the start.
			command = command.ToUpper();

			/// Reject command which don't start with known command
			if (IsConexPPCommand(command))
			{
				int resp;

				System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();

				// Whether the command goes through Write or Query is decided by
				// IsOnlyWriteCommand. Its order of checks (question mark first, then the fixed
				// write codes, then the query-only list) decides the path for each command.
				if (IsOnlyWriteCommand(command))
				{
					resp = m_COM.Write(command);

					if (resp != SUCCESS)
					{
						return FAILURE;
					}
					else
					{
						return SUCCESS;
					}
				}
				else
				{
					// The reply is checked by whether it contains the command text before any '?'.
					// For example, "1AC?" must echo "1AC".
					resp = m_COM.Query(command, ref OutputBuffer);

					// Get command without question mark for success conditions
					if (command.Contains(QMark))
					{
						int iIndex = command.IndexOf(QMark);

						if (iIndex != -1)
						{
							command = (command.Substring(0, iIndex));
						}
					}

					// The untrimmed buffer is handed back to the caller, unlike the typed getters,
					// which trim it.
					response = OutputBuffer.ToString();

					// ZT command is a special case
					if (command.Contains(CMD_ZT))
					{
						return SUCCESS;
					}

					if (response.Contains(command))
					{
						return SUCCESS;
					}
					else
					{
						return FAILURE;
					}
				}
			}
			else
			{
				string errDesc = string.Empty;
				// An unknown command is never sent. The Error_004 text is logged, but the caller
				// only receives FAILURE, not the text.
				LogResponseError("Error_004", out errDesc, command, response);
				return FAILURE;
			}
		}

		/// <summary>
		/// Gets controller Acceleration
		/// </summary>
		/// <param name="Acceleration">Acceleration</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int AC_Get(int controllerAddress, out double Acceleration, out string errstring)
		{
			errstring = string.Empty;
			// Double.MinValue marks "not read". It is kept when the query or the echo check fails.
			Acceleration = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_AC);

			// The '?' goes only on the sent string. commandName, without '?', is what the reply
			// must echo and what decoding strips.
			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out Acceleration);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Acceleration
		/// </summary>
		/// <param name="Acceleration">Acceleration</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int AC_Set(int controllerAddress, double Acceleration, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			// The invariant NumberFormat makes the value use '.' as the decimal separator, which
			// the controller expects regardless of the PC locale.
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_AC,
				Acceleration);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Backlash
		/// </summary>
		/// <param name="Backlash">Backlash</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int BA_Get(int controllerAddress, out double Backlash, out string errstring)
		{
			errstring = string.Empty;
			Backlash = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_BA);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (string.IsNullOrEmpty(errstring)))
			{
				decodeDoubleFromResponse(commandName, response, out Backlash);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Backlash
		/// </summary>
		/// <param name="Backlash">Backlash</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int BA_Set(int controllerAddress, double Backlash, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_BA,
				Backlash);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Hysteresis
		/// </summary>
		/// <param name="Hysteresis">Hysteresis</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int BH_Get(int controllerAddress, out double Hysteresis, out string errstring)
		{
			errstring = string.Empty;
			Hysteresis = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_BH);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out Hysteresis);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Hysteresis
		/// </summary>
		/// <param name="Hysteresis">Hysteresis</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int BH_Set(int controllerAddress, double Hysteresis, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_BH,
				Hysteresis);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Microsteps-per-full-step factor
		/// </summary>
		/// <param name="MicroStepPerFullStepFactor">Microsteps-per-full-step factor</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int FRM_Get(int controllerAddress, out int MicroStepPerFullStepFactor, out string errstring)
		{
			errstring = string.Empty;
			MicroStepPerFullStepFactor = Int32.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_FRM);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeIntegerFromResponse(commandName, response, out MicroStepPerFullStepFactor);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Microsteps-per-full-step factor
		/// </summary>
		/// <param name="MicroStepPerFullStepFactor">Microsteps-per-full-step factor</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int FRM_Set(int controllerAddress, int MicroStepPerFullStepFactor, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_FRM,
				MicroStepPerFullStepFactor);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Distance per motor full step
		/// </summary>
		/// <param name="DistancePerMotorFullStep">Distance per motor full step</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int FRS_Get(int controllerAddress, out double DistancePerMotorFullStep, out string errstring)
		{
			errstring = string.Empty;
			DistancePerMotorFullStep = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_FRS);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out DistancePerMotorFullStep);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Distance per motor full step
		/// </summary>
		/// <param name="DistancePerMotorFullStep">Distance per motor full step</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int FRS_Set(int controllerAddress, double DistancePerMotorFullStep, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_FRS,
				DistancePerMotorFullStep);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Type of home search sequence
		/// </summary>
		/// <param name="HomeType">Type of home search sequence</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int HT_Get(int controllerAddress, out int HomeType, out string errstring)
		{
			errstring = string.Empty;
			HomeType = Int32.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_HT);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeIntegerFromResponse(commandName, response, out HomeType);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Type of home search sequence
		/// </summary>
		/// <param name="HomeType">Type of home search sequence</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int HT_Set(int controllerAddress, int HomeType, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_HT,
				HomeType);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Stage identifier
		/// </summary>
		/// <param name="StageIdentifier">Stage identifier</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int ID_Get(int controllerAddress, out string StageIdentifier, out string errstring)
		{
			errstring = string.Empty;
			StageIdentifier = string.Empty;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_ID);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeStringFromResponse(commandName, response, out StageIdentifier);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Stage identifier
		/// </summary>
		/// <param name="StageIdentifier">Stage identifier</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int ID_Set(int controllerAddress, string StageIdentifier, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_ID,
				StageIdentifier);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Jerk time
		/// </summary>
		/// <param name="JerkTime">Jerk time</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int JR_Get(int controllerAddress, out double JerkTime, out string errstring)
		{
			errstring = string.Empty;
			JerkTime = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_JR);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out JerkTime);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Jerk time
		/// </summary>
		/// <param name="JerkTime">Jerk time</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int JR_Set(int controllerAddress, double JerkTime, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_JR,
				JerkTime);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Integral gain
		/// </summary>
		/// <param name="IntegralGain">Integral gain</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int KI_Get(int controllerAddress, out double IntegralGain, out string errstring)
		{
			errstring = string.Empty;
			IntegralGain = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_KI);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out IntegralGain);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Integral gain
		/// </summary>
		/// <param name="IntegralGain">Integral gain</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int KI_Set(int controllerAddress, double IntegralGain, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_KI,
				IntegralGain);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets Proportional gain
		/// </summary>
		/// <param name="ProportionalGain">Proportional gain</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int KP_Get(int controllerAddress, out double ProportionalGain, out string errstring)
		{
			errstring = string.Empty;
			ProportionalGain = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_KP);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out ProportionalGain);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Proportional gain
		/// </summary>
		/// <param name="ProportionalGain">Proportional gain</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int KP_Set(int controllerAddress, double ProportionalGain, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_KP,
				ProportionalGain);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Disable state
		/// </summary>
		/// <param name="DisableState">Disable state</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int MM_Get(int controllerAddress, out string DisableState, out string errstring)
		{
			errstring = string.Empty;
			DisableState = string.Empty;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_MM);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeStringFromResponse(commandName, response, out DisableState);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Disable state
		/// </summary>
		/// <param name="DisableState">Disable state</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int MM_Set(int controllerAddress, int DisableState, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_MM,
				DisableState);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Search for home velocity
		/// </summary>
		/// <param name="HomeVelocity">Search for home velocity</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int OH_Get(int controllerAddress, out double HomeVelocity, out string errstring)
		{
			errstring = string.Empty;
			HomeVelocity = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_OH);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out HomeVelocity);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Search for home velocity
		/// </summary>
		/// <param name="HomeVelocity">Search for home velocity</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int OH_Set(int controllerAddress, double HomeVelocity, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_OH,
				HomeVelocity);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sends the OR command
		/// </summary>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int OR(int controllerAddress, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_OR);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Maximum time for a home move
		/// </summary>
		/// <param name="HomeTimeOut">Maximum time for a home move</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int OT_Get(int controllerAddress, out double HomeTimeOut, out string errstring)
		{
			errstring = string.Empty;
			HomeTimeOut = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_OT);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out HomeTimeOut);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Maximum time for a home move
		/// </summary>
		/// <param name="HomeTimeOut">Maximum time for a home move</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int OT_Set(int controllerAddress, double HomeTimeOut, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_OT,
				HomeTimeOut);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller target position
		/// </summary>
		/// <param name="TargetPosition">Target position</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int PA_Get(int controllerAddress, out double TargetPosition, out string errstring)
		{
			errstring = string.Empty;
			TargetPosition = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_PA);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out TargetPosition);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller target position
		/// </summary>
		/// <param name="TargetPosition">Target position</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int PA_Set(int controllerAddress, double TargetPosition, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_PA,
				TargetPosition);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			// Only PA_Set traces the sent command. The other setters log only when the port write
			// fails.
			if (m_logData != null)
			{
				m_logData.Trace(
					m_logSource,
					m_getResourceCmdStr + commandName + "\n (" + errstring + ")");
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Relative target position
		/// </summary>
		/// <param name="Step">Relative target position</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int PR_Get(int controllerAddress, out double Step, out string errstring)
		{
			errstring = string.Empty;
			Step = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_PR);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out Step);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Relative target position
		/// </summary>
		/// <param name="Step">Relative target position</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int PR_Set(int controllerAddress, double Step, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_PR,
				Step);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Motion time for linear move
		/// </summary>
		/// <param name="MotionTime">Motion time for linear move</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int PT_Get(int controllerAddress, out double MotionTime, out string errstring)
		{
			errstring = string.Empty;
			MotionTime = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_PT);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out MotionTime);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Motion time for linear move
		/// </summary>
		/// <param name="MotionTime">Motion time for linear move</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int PT_Set(int controllerAddress, double MotionTime, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_PT,
				MotionTime);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Position feedback polling mode
		/// </summary>
		/// <param name="ConfigurationMode">Position feedback polling mode</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int PW_Get(int controllerAddress, out int ConfigurationMode, out string errstring)
		{
			errstring = string.Empty;
			ConfigurationMode = Int32.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_PW);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeIntegerFromResponse(commandName, response, out ConfigurationMode);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Position feedback polling mode
		/// </summary>
		/// <param name="ConfigurationMode">Position feedback polling mode</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int PW_Set(int controllerAddress, int ConfigurationMode, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_PW,
				ConfigurationMode);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Resets controller
		/// </summary>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int RS(int controllerAddress, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_RS);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Controller network address
		/// </summary>
		/// <param name="Address">Controller network address</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int SA_Get(int controllerAddress, out int Address, out string errstring)
		{
			errstring = string.Empty;
			Address = Int32.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_SA);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeIntegerFromResponse(commandName, response, out Address);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Controller network address
		/// </summary>
		/// <param name="Address">Controller network address</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int SA_Set(int controllerAddress, int Address, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_SA,
				Address);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sends the SE command with a target position
		/// </summary>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int SE(int controllerAddress, double TargetPosition, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_SE,
				TargetPosition);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Software left limit
		/// </summary>
		/// <param name="LeftLimit">Software left limit</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int SL_Get(int controllerAddress, out double LeftLimit, out string errstring)
		{
			errstring = string.Empty;
			LeftLimit = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_SL);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out LeftLimit);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Software left limit
		/// </summary>
		/// <param name="LeftLimit">Software left limit</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int SL_Set(int controllerAddress, double LeftLimit, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_SL,
				LeftLimit);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Stops motion with deceleration
		/// </summary>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int SP(int controllerAddress, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_SP);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Software right limit
		/// </summary>
		/// <param name="RightLimit">Software right limit</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int SR_Get(int controllerAddress, out double RightLimit, out string errstring)
		{
			errstring = string.Empty;
			RightLimit = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_SR);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out RightLimit);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller Software right limit
		/// </summary>
		/// <param name="RightLimit">Software right limit</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int SR_Set(int controllerAddress, double RightLimit, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_SR,
				RightLimit);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Stops the NSAI
		/// </summary>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int ST(int controllerAddress, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_ST);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Command error string
		/// </summary>
		/// <param name="inCommandError">Command error code</param>
		/// <param name="outCommandError">Command error string corresponding to error code</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int TB(int controllerAddress, string inCommandError, out string outCommandError, out string errstring)
		{
			errstring = string.Empty;
			outCommandError = string.Empty;

			// Addresses below 1 are rejected locally with the Error_004 text, and nothing is sent.
			if (controllerAddress < 1)
			{
				errstring = m_resManager.GetString("Error_004");
				return FAILURE;
			}

			string command = controllerAddress.ToString() + ConexPP.CMD_TB;
			// The error code is appended after the "TB" prefix. Echo and decoding use only the
			// prefix, because the reply echoes "nTB" and not necessarily the code.
			string commandName = command + inCommandError.Trim();

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(commandName, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(command, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeStringFromResponse(command, response, out outCommandError);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Last command error string
		/// </summary>
		/// <param name="LastCommandError">Last command error string</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int TE(int controllerAddress, out string LastCommandError, out string errstring)
		{
			errstring = string.Empty;
			LastCommandError = string.Empty;

			string command = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_TE);

			string commandName = command;

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(commandName, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(command, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeStringFromResponse(command, response, out LastCommandError);
			}
			else
			if (m_logData != null)
			{
				m_logData.Trace(
					m_logSource,
					string.Format("{0} {1} => {2} {3} ({4})", m_getResourceCmdStr, commandName, m_getResourceResponseStr, response, errstring));
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller set point position
		/// </summary>
		/// <param name="SetPointPosition">Set point position</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int TH(int controllerAddress, out double SetPointPosition, out string errstring)
		{
			errstring = string.Empty;
			SetPointPosition = Double.MinValue;

			string command = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_TH);

			string commandName = command;

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(commandName, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(command, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(command, response, out SetPointPosition);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller current position
		/// </summary>
		/// <param name="CurrentPosition">Current position</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int TP(int controllerAddress, out double CurrentPosition, out string errstring)
		{
			errstring = string.Empty;
			CurrentPosition = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_TP);

			// TP, TH, TE and VE are sent without '?', because these codes are queries in that
			// form.
			string command = commandName;

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out CurrentPosition);
			}
			else
			if (m_logData != null)
			{
				m_logData.Trace(
					m_logSource,
					string.Format("{0} {1} => {2} {3} ({4})", m_getResourceCmdStr, command, m_getResourceResponseStr, response, errstring));
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller Controller's State
		/// </summary>
		/// <param name="errorCode">Controller's error description</param>
		/// <param name="controllerState">Controller's State</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int TS(int controllerAddress, out string errorCode, out string controllerState, out string errstring)
		{
			errstring = string.Empty;
			errorCode = string.Empty;
			controllerState = string.Empty;

			// The int is concatenated without a format provider. For example, address 1 gives
			// "1TS".
			string command =  controllerAddress + CMD_TS;

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(command, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				if (m_logData != null)
				{
					m_logData.Trace(
						m_logSource,
						string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));
				}

				// The shortest accepted reply is nine characters. Anything shorter sets errstring,
				// so the method returns FAILURE even though the query itself succeeded.
				if (response.Length < 9) // 2 Axis Address + "TS" + 4 Chars Errors + 2 Axis Address + "2 Chars State = 9 chars
				{
					errstring = "Bad response format.";

					if (m_logData != null)
					{
						m_logData.Error(
							m_logSource,
							string.Format("{0} {1} => {2}", m_getResourceCmdStr, command, errstring));
					}
				}
				else
				{
					// Everything up to and including the first 'S' is dropped, which strips the
					// address and "TS" echo. For example, "1TS00001E" becomes "00001E". An 'S'
					// inside the address part would cut the reply too early.
					int Index = response.IndexOf(CMD_TS[CMD_TS.Length - 1]);
					
					if (Index >= 0)
					{
						response = response.Substring(Index + 1, response.Length - Index - 1);
					}

					// The first four characters become the decoded error text, and whatever
					// follows them is the state. In the example above, "0000" gives an empty
					// errorCode and "1E" is the state.
					if (response.Length >= 4)
					{
						// First 4 HEX-ASCII characters are the error code
						string strError = response.Substring(0, 4);
						errorCode = GetTSError(strError);
					}

					// Six characters means at least two state characters after the four error
					// characters.
					if (response.Length >= 6) // Last 2 Characters are for state ==> 4 HEX-ASCII characters error + 2 state
					{
						// controllerState is the raw state code as text, not a localized
						// description.
						controllerState = response.Substring(4, response.Length - 4);
					}
				}
			}
			else
			if (m_logData != null)
			{
				m_logData.Trace(
					m_logSource,
					string.Format("{0} {1} => {2} {3} ({4})", m_getResourceCmdStr, command, m_getResourceResponseStr, response, errstring));
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller motion velocity
		/// </summary>
		/// <param name="Velocity">Motion velocity</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int VA_Get(int controllerAddress, out double Velocity, out string errstring)
		{
			errstring = string.Empty;
			Velocity = Double.MinValue;

			string commandName = string.Format("{0}{1}",
				controllerAddress.ToString(),
				ConexPP.CMD_VA);

			string command = commandName + "?";

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(command, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(commandName, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeDoubleFromResponse(commandName, response, out Velocity);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Sets controller motion velocity
		/// </summary>
		/// <param name="Velocity">Motion velocity</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int VA_Set(int controllerAddress, double Velocity, out string errstring)
		{
			errstring = string.Empty;

			System.Text.StringBuilder result = new System.Text.StringBuilder();
			result.AppendFormat(
				CultureInfo.InvariantCulture.NumberFormat,
				"{0}{1}{2}",
				controllerAddress.ToString(),
				ConexPP.CMD_VA,
				Velocity);

			string commandName = result.ToString();

			int iRetError = m_COM.Write(commandName);

			errstring = checkReturnCode(commandName, iRetError);

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		/// <summary>
		/// Gets controller controller version
		/// </summary>
		/// <param name="ControllerVersion">controller version</param>
		/// <param name="errstring">Error, nothing if success</param>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int VE(int controllerAddress, out string ControllerVersion, out string errstring)
		{
			errstring = string.Empty;
			ControllerVersion = string.Empty;

			string command   = string.Format("{0}{1}", controllerAddress.ToString(), ConexPP.CMD_VE);
			string commandName = command;

			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();
			int result = m_COM.Query(commandName, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();

			errstring = checkReturnCodeAndResponse(command, result, response);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				decodeStringFromResponse(command, response, out ControllerVersion);
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}
		
		/// <summary>
		/// Get all ZERO needed parameters from the hardware
		/// </summary>
		/// <returns>Returns 0 if no error occurs, -1 otherwise</returns>
		public int ZT(int controllerAddress, out List<string> Parameters, out string errstring)
		{
			errstring = string.Empty;
			Parameters = new List<string>();

			string command = string.Format("{0}{1}", controllerAddress.ToString(), ConexPP.CMD_ZT);

			string commandName = command;
			string response = string.Empty;
			System.Text.StringBuilder OutputBuffer = new System.Text.StringBuilder();

			int result = m_COM.Query(commandName, ref OutputBuffer);

			response = OutputBuffer.ToString();
			response = response.Trim();
			// Only the port return code is checked, not an echo, because the ZT reply is a list of
			// parameters.
			errstring = checkReturnCode(commandName, result);

			if ((result == SUCCESS) && (errstring == string.Empty))
			{
				if (response.Length > 0)
				{
					try
					{
						// Parameters separated by white space
						if (m_logData != null)
						{
							m_logData.Trace(
								m_logSource,
								m_getResourceCmdStr
								+ commandName
								+ "\n"
								+ m_getResourceResponseStr
								+ response
								);
						}

						// The reply is split on single spaces, so runs of spaces produce empty
						// entries. For example, "a  b" gives "a", "", "b".
						Parameters.AddRange(response.Split(' ').Select(p => p.Trim()));
					}
					catch
					{
						errstring = response;
					}
				}
				else
				{
					// An empty reply sets errstring to the Error_005 text, which makes the method
					// return FAILURE.
					LogResponseError("Error_005", out errstring, commandName, response);
				}
			}

			if (!string.IsNullOrEmpty(errstring))
			{
				return FAILURE;
			}
			else
			{
				return SUCCESS;
			}
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Check if command is only a Write command
		/// </summary>
		/// <param name="command">command to send</param>
		/// <returns>True if command is only a write command</returns>
		private bool IsOnlyWriteCommand(string command)
		{
			command = command.ToUpper().Trim();

			// Contains query mark
			if (command.Contains(QMark))
			{
				return false;
			}

			// OR command (without ?, but is only a write command)
			if (command.Contains(CMD_OR))
			{
				return true;
			}

			// Software reset command (without ?, but is only a write command)
			else
			if (command.Contains(CMD_RS) && command.Length < 5)
			{
				return true;
			}

			// SE command (without ?, but is only a write command)
			else
			if (command.Contains(CMD_SE))
			{
				return true;
			}

			// Stop with acceleration (without ?, but is only a write command)
			else
			if (command.Contains(CMD_SP))
			{
				return true;
			}

			// Stop NSAI (without ?, but is only a write command)
			else
			if (command.Contains(CMD_ST))
			{
				return true;
			}

			// Finally if command don't contain '?', then it's a write only command
			else
			if (!command.Contains(QMark))
			{
				// Exceptions (command doesn't contain '?' but is a query command)
				if (IsOnlyQueryCommand(command))
				{
					return false;
				}
				return true;
			}

			return false;
		}

		/// <summary>
		/// Check if command is only a Query command
		/// </summary>
		/// <param name="command">command to send</param>
		/// <returns>True if command is only a query command</returns>
		private bool IsOnlyQueryCommand(string command)
		{
			command = command.ToUpper().Trim();

			// Motion time for linear move
			if (command.Contains(CMD_PT))
			{
				return true;
			}

			// Command error string
			if (command.Contains(CMD_TB))
			{
				return true;
			}

			// Last command error string
			if (command.Contains(CMD_TE))
			{
				return true;
			}

			// Controller set point position
			if (command.Contains(CMD_TH))
			{
				return true;
			}

			// Current position
			if (command.Contains(CMD_TP))
			{
				return true;
			}

			// Controller's State
			if (command.Contains(CMD_TS))
			{
				return true;
			}

			// Controller controller version
			if (command.Contains(CMD_VE))
			{
				return true;
			}

			// Get all ZERO needed parameters from the hardware
			if (command.Contains(CMD_ZT))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Check if command is one of the known commands
		/// </summary>
		/// <param name="command">command to send</param>
		/// <returns>True if command is one of the valid commands</returns>
		private bool IsConexPPCommand(string command)
		{
			command = command.ToUpper().Trim();

			// Controller acceleration
			if (command.Contains(CMD_AC))
			{
				return true;
			}

			// Controller Backlash
			if (command.Contains(CMD_BA))
			{
				return true;
			}

			// Controller Hysteresis
			if (command.Contains(CMD_BH))
			{
				return true;
			}

			// Controller Microsteps-per-full-step factor
			if (command.Contains(CMD_FRM))
			{
				return true;
			}

			// Controller Distance per motor full step
			if (command.Contains(CMD_FRS))
			{
				return true;
			}

			// Controller Type of home search sequence
			if (command.Contains(CMD_HT))
			{
				return true;
			}

			// Controller Stage identifier
			if (command.Contains(CMD_ID))
			{
				return true;
			}

			// Controller Jerk time
			if (command.Contains(CMD_JR))
			{
				return true;
			}

			// Controller Integral gain
			if (command.Contains(CMD_KI))
			{
				return true;
			}

			// Controller Proportional gain
			if (command.Contains(CMD_KP))
			{
				return true;
			}

			// Controller Disable state
			if (command.Contains(CMD_MM))
			{
				return true;
			}

			// Controller Search for home velocity
			if (command.Contains(CMD_OH))
			{
				return true;
			}

			// OR command (without ?, but is only a write command)
			if (command.Contains(CMD_OR))
			{
				return true;
			}

			// Controller Maximum time for a home move
			if (command.Contains(CMD_OT))
			{
				return true;
			}

			// Controller target position
			if (command.Contains(CMD_PA))
			{
				return true;
			}

			// Controller Relative target position
			if (command.Contains(CMD_PR))
			{
				return true;
			}

			// Controller Motion time for linear move
			if (command.Contains(CMD_PT))
			{
				return true;
			}

			// Controller Position feedback polling mode
			if (command.Contains(CMD_PW))
			{
				return true;
			}

			// Reset controller (without ?, but is only a write command)
			if (command.Contains(CMD_RS) && command.Length < 5)
			{
				return true;
			}

			// Controller Controller network address
			if (command.Contains(CMD_SA))
			{
				return true;
			}

			// SE command (without ?, but is only a write command)
			if (command.Contains(CMD_SE))
			{
				return true;
			}

			// Controller Software left limit
			if (command.Contains(CMD_SL))
			{
				return true;
			}

			// Stop with acceleration (without ?, but is only a write command)
			if (command.Contains(CMD_SP))
			{
				return true;
			}

			// Controller Software right limit
			if (command.Contains(CMD_SR))
			{
				return true;
			}

			// Stop NSAI (without ?, but is only a write command)
			if (command.Contains(CMD_ST))
			{
				return true;
			}

			// Controller Command error string
			if (command.Contains(CMD_TB))
			{
				return true;
			}

			// Controller Last command error string
			if (command.Contains(CMD_TE))
			{
				return true;
			}

			// Controller set point position
			if (command.Contains(CMD_TH))
			{
				return true;
			}

			// Controller current position
			if (command.Contains(CMD_TP))
			{
				return true;
			}

			// Controller's State
			if (command.Contains(CMD_TS))
			{
				return true;
			}

			// Controller motion velocity
			if (command.Contains(CMD_VA))
			{
				return true;
			}

			// Controller controller version
			if (command.Contains(CMD_VE))
			{
				return true;
			}

			// Get all ZERO needed parameters from the hardware
			if (command.Contains(CMD_ZT))
			{
				return true;
			}

			return false;
		}

		/// <summary>
		///  Gets controller state string
		/// </summary>
		/// <param name="state">state of the controller</param>
		/// <returns>desctription of state</returns>
		private string GetTSState(string state)
		{
			// This maps a two-character hex state code to its localized text. Codes are compared
			// exactly and case-sensitively, and an unknown code gives "".
			if (state == "0A")
			{
				return m_resManager.GetString("ControllerState0A");
			}
			else
			if (state == "0B")
			{
				return m_resManager.GetString("ControllerState0B");
			}
			else
			if (state == "0C")
			{
				return m_resManager.GetString("ControllerState0C");
			}
			else
			if (state == "0D")
			{
				return m_resManager.GetString("ControllerState0D");
			}
			else
			if (state == "0E")
			{
				return m_resManager.GetString("ControllerState0E");
			}
			else
			if (state == "0F")
			{
				return m_resManager.GetString("ControllerState0F");
			}
			else
			if (state == "10")
			{
				return m_resManager.GetString("ControllerState10");
			}
			else
			if (state == "14")
			{
				return m_resManager.GetString("ControllerState14");
			}
			else
			if (state == "1E")
			{
				return m_resManager.GetString("ControllerState1E");
			}
			else
			if (state == "28")
			{
				return m_resManager.GetString("ControllerState28");
			}
			else
			if (state == "32")
			{
				return m_resManager.GetString("ControllerState32");
			}
			else
			if (state == "33")
			{
				return m_resManager.GetString("ControllerState33");
			}
			else
			if (state == "34")
			{
				return m_resManager.GetString("ControllerState34");
			}
			else
			if (state == "3C")
			{
				return m_resManager.GetString("ControllerState3C");
			}
			else
			if (state == "3D")
			{
				return m_resManager.GetString("ControllerState3D");
			}
			return "";
		}

		/// <summary>
		///  Gets controller error string
		/// </summary>
		/// <param name="errorTS">Error code of the controller</param>
		/// <returns>desctription of Error</returns>
		private string GetTSError(string errorTS)
		{

			String error = string.Empty;
			String strError = errorTS.ToUpper();
			// The four characters are parsed as hexadecimal. For example, "0041" gives 0x41, which
			// sets bits D1 and C3. A non-hex string throws here, and this method does not catch it.
			int iError = System.Convert.ToInt32(strError, 16);

			// A zero word returns an empty string, so callers can treat an empty errorCode as "no
			// error bits set".
			if (iError == 0)
			{
				// No error
				return error;
			}

			// Each set bit appends ", " plus its localized text, checked from D1 up to A4. For
			// example, 0x0041 yields "TS error = 0041 , <D1 text>, <C3 text>".
			error = String.Format("TS error = {0} ", strError);
			if ((iError & Error_D1) == Error_D1)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorD1");
			}
			if ((iError & Error_D2) == Error_D2)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorD2");
			}
			if ((iError & Error_D3) == Error_D3)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorD3");
			}
			if ((iError & Error_D4) == Error_D4)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorD4");
			}
			if ((iError & Error_C1) == Error_C1)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorC1");
			}
			if ((iError & Error_C2) == Error_C2)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorC2");
			}
			if ((iError & Error_C3) == Error_C3)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorC3");
			}
			if ((iError & Error_C4) == Error_C4)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorC4");
			}
			if ((iError & Error_B1) == Error_B1)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorB1");
			}
			if ((iError & Error_B2) == Error_B2)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorB2");
			}
			if ((iError & Error_B3) == Error_B3)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorB3");
			}
			if ((iError & Error_B4) == Error_B4)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorB4");
			}
			if ((iError & Error_A1) == Error_A1)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorA1");
			}
			if ((iError & Error_A2) == Error_A2)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorA2");
			}
			if ((iError & Error_A3) == Error_A3)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorA3");
			}
			if ((iError & Error_A4) == Error_A4)
			{
				error = error + ", " + m_resManager.GetString("ControllerErrorA4");
			}
			return error;
		}

		#region Log

		/// <summary>
		/// Read return code and log
		/// </summary>
		/// <param name="returnCode">Command Error code from command execution</param>
		/// <returns>An error string if readinf of Error code from command execution fails. string.Empty if success</returns>
		private string checkReturnCode(string command, int returnCode)
		{
			string errstring = string.Empty;
			
			// Only the port return code is checked. Setters get no reply, so a command the
			// controller refuses still returns SUCCESS.
			if (returnCode != 0)
			{
				errstring = string.Format("{0} command: Communication error {1}", command, returnCode);

				if (m_logData != null)
				{
					m_logData.Error(m_logSource, errstring);
				}
			}

			return errstring;
		}

		/// <summary>
		/// Check both return code and response and log
		/// </summary>
		/// <param name="commandString">Command sent to controller</param>
		/// <param name="returnCode">Error code from command execution</param>
		/// <param name="responseString">Response from command execution</param>
		/// <returns>An error string if either command execution returns an error or response doesn't contain command sent. string.Empty if success</returns>
		private string checkReturnCodeAndResponse(string commandString, int returnCode, string responseString)
		{
			string errstring = string.Empty;

			if (m_logData != null)
			{
				m_logData.Trace(
					m_logSource,
					string.Format(
						"{0} command: error code = {1} => {2}",
						commandString,
						returnCode,
						responseString
						));
			}

			// On success, a reply is valid only if it is non-empty and contains the echoed
			// command. An empty reply gives Error_005 and a reply without the echo gives
			// Error_006.
			if (returnCode == SUCCESS)
			{
				if (responseString.Length > 0)
				{
					if (!responseString.Contains(commandString))
					{
						// The echo test uses the command name without '?', which is why getters
						// pass commandName rather than the queried string.
						LogResponseError("Error_006", out errstring, commandString, responseString);
					}
				}
				else
				{
					LogResponseError("Error_005", out errstring, commandString, responseString);
				}
			}
			else
			{
				// On a port error, any text the controller sent replaces the port's own error
				// description in errstring.
				string strDescription = m_COM.GetErrorDescription(returnCode);
				errstring = string.Format("{0} command: {1} => {2}", commandString, returnCode, strDescription);

				if (responseString.Length > 0)
				{
					if (m_logData != null)
					{
						m_logData.Error(m_logSource, responseString);
					}
					errstring = responseString;
				}
			}

			return errstring;
		}

		/// <summary>
		/// Read string value response of command
		/// </summary>
		/// <param name="response">Return response from instrument</param>
		/// <param name="strValue">String decoded from response</param>
		private void decodeStringFromResponse(string command, string response, out string strValue)
		{
			strValue = string.Empty;

			try
			{
				if (response.Length > 0)
				{
					if (m_logData != null)
					{
						m_logData.Trace(
						m_logSource,
						string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));
					}

					// Remove command text from return response
					int Index = response.IndexOf(command);

					if (Index >= 0)
					{
						response = response.Substring(Index + command.Length);
					}
				
					// Only leading spaces are removed. Trailing ones were already trimmed by the
					// callers.
					strValue = response.TrimStart();
				}
			}
			catch (Exception fault)
			{
				if (m_logData != null)
				{
					m_logData.Error(m_logSource, string.Format("Exception in decodeStringFromResponse: Command: {0} Response: {1} Message: {2}", command, response, fault.ToString()));
				}
			}
		}

		/// <summary>
		/// Read double value response of command
		/// </summary>
		/// <param name="response">Return response from instrument</param>
		/// <param name="dblValue">Double decoded from response</param>
		private void decodeDoubleFromResponse(string command, string response, out double dblValue)
		{
			// The value is reset to 0 here, so a parse exception leaves 0 instead of the caller's
			// Double.MinValue. The exception is only logged, and errstring is not set.
			dblValue = 0;

			try
			{
				if (response.Length > 0)
				{
					if (m_logData != null)
					{
						m_logData.Trace(
						m_logSource,
						string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));
					}

					// Remove command text from return response
					int Index = response.IndexOf(command);

					if (Index >= 0)
					{
						response = response.Substring(Index + command.Length);
					}

					// The value is parsed with the invariant culture, so '.' is the decimal
					// separator regardless of machine locale. With NumberStyles.Any, signs,
					// exponents and surrounding spaces are accepted.
					dblValue = double.Parse(response, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat);
				}
			}
			catch (Exception fault)
			{
				if (m_logData != null)
				{
					m_logData.Error(m_logSource, string.Format("Exception in decodeDoubleFromResponse: Command: {0} Response: {1} Message: {2}", command, response, fault.ToString()));
				}
			}
		}

		/// <summary>
		/// Read integer value response of command
		/// </summary>
		/// <param name="response">Return response from instrument</param>
		/// <param name="iValue">Integer decoded from response</param>
		private void decodeIntegerFromResponse(string command, string response, out int iValue)
		{
			// On a parse exception the value stays int.MinValue, the same marker the getters
			// preset. Nothing reports the failure except the log.
			iValue = int.MinValue;

			try
			{
				if (response.Length > 0)
				{
					if (m_logData != null)
					{
						m_logData.Trace(
						m_logSource,
						string.Format("{0} {1} => {2} {3}", m_getResourceCmdStr, command, m_getResourceResponseStr, response));
					}

					// Remove command text from return response
					int Index = response.IndexOf(command);

					if (Index >= 0)
					{
						response = response.Substring(Index + command.Length);
					}

					iValue = int.Parse(response, NumberStyles.Any, CultureInfo.InvariantCulture.NumberFormat);
				}
			}
			catch (Exception fault)
			{
				if (m_logData != null)
				{
					m_logData.Error(m_logSource, string.Format("Exception in decodeIntegerFromResponse: Command: {0} Response: {1} Message: {2}", command, response, fault.ToString()));
				}
			}
		}

		/// <summary>
		/// This returns one row per character with its eight lowest bits, least significant first.
		/// For example, 'A' (65) gives 1,0,0,0,0,0,1,0. Bits above the eighth are dropped.
		/// </summary>
		int[,] ConvertStringToBitArray(string s)
		{
			// StringLength rows and 8 columns
			var result = new int[s.Length, 8];
			
			// First go through each character in the string
			for (int j = 0; j < s.Length; j++)
			{
				int val = s[j];
				
				// Then iterate through its 8 lowest bits
				for (int i = 0; i < 8; i++)
				{
					result[j, i] = val % 2;
					val /= 2;
				}
			}
			return result;
		}

		private void LogResponseError(string resourceErrorString, out string errorDesc, string command, string response)
		{
			errorDesc = m_resManager.GetString(resourceErrorString);

			// Error_002 text is still returned to the caller, but it is never written to the log.
			if (resourceErrorString != "Error_002")
			{
				if (m_logData != null)
				{
					m_logData.Error(
						m_logSource,
						string.Format("{0}: {1} {2} => {3} {4}", errorDesc, m_getResourceCmdStr, command, m_getResourceResponseStr, response));
				}
			}
		}

		#endregion Log

		#endregion Private Methods
	}
}
