// Stand-in for the device: one simulated PP controller (state machine, motion over time, parameters,
// command errors), driven by ControllerSimulator.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;

namespace ConexSimulator
{
    public class Controller
    {
        static readonly string[] Commands = { "FRM", "FRS", "QIL", "AC", "BA", "BH", "HT", "ID", "JR", "KI", "KP", "MM", "OH", "OR", "OT", "PA", "PR", "PT", "PW", "RS", "SA", "SE", "SL", "SP", "SR", "ST", "TB", "TE", "TH", "TP", "TS", "VA", "VE", "ZT" };
        // Parameters listed by ZT, readable with "?" and writable in CONFIGURATION (VA, AC, JR, SL, SR also in READY and DISABLE).
        static readonly string[] ZtParameters = { "AC", "BA", "BH", "FRM", "FRS", "HT", "JR", "KI", "KP", "OH", "OT", "QIL", "SL", "SR", "VA" };
        static readonly string[] RunTimeParameters = { "AC", "JR", "SL", "SR", "VA" };
        static readonly Dictionary<char, string> ErrorTexts = new Dictionary<char, string>
        {
            { '@', "No error" }, { 'A', "Unknown message code or floating point controller address" },
            { 'B', "Controller address not correct" }, { 'C', "Parameter missing or out of range" },
            { 'D', "Command not allowed" }, { 'E', "Home sequence already started" },
            { 'G', "Displacement out of limits" }, { 'H', "Command not allowed in NOT REFERENCED state" },
            { 'I', "Command not allowed in CONFIGURATION state" }, { 'J', "Command not allowed in DISABLE state" },
            { 'K', "Command not allowed in READY state" }, { 'L', "Command not allowed in HOMING state" },
            { 'M', "Command not allowed in MOVING state" },
        };
        const double HomingSeconds = 1.0;

        readonly Dictionary<string, double> parameters = new Dictionary<string, double>
        {
            { "AC", 40 }, { "BA", 0 }, { "BH", 0 }, { "FRM", 1 }, { "FRS", 0.0025 }, { "HT", 1 }, { "JR", 0.05 },
            { "KI", 0 }, { "KP", 0 }, { "OH", 2 }, { "OT", 10 }, { "QIL", 1 }, { "SL", -25 }, { "SR", 25 }, { "VA", 10 },
        };
        readonly Stopwatch clock = Stopwatch.StartNew();
        string state = "0A";
        char lastError = '@';
        int errors;
        double position, start, target, step, motionStart, motionSeconds;

        public int Address { get; private set; }

        public Controller(int address)
        {
            Address = address;
        }

        /// <summary>Runs one command (without its address); returns the reply line, or "" for none.</summary>
        public string Execute(string body)
        {
            Update();
            string command = Commands.FirstOrDefault(c => body.StartsWith(c, StringComparison.OrdinalIgnoreCase));
            if (command == null)
                return Fail('A');
            string value = body.Substring(command.Length).Trim();
            string echo = Address + command;
            bool query = value == "?";

            switch (command)
            {
                case "TS": return echo + errors.ToString("X4") + state + "\r\n";
                case "TP": return echo + Format(position) + "\r\n";
                case "TH": return echo + Format(target) + "\r\n";
                // Always reports this one version string, where a real controller reports its own
                // firmware version.
                case "VE": return echo + " CONEX-PP 2.0.0\r\n";
                case "ID": return query ? echo + "PP_SIMULATED_STAGE\r\n" : Fail('D');
                case "TE":
                    char error = lastError;
                    lastError = '@';
                    return echo + error + "\r\n";
                case "TB":
                    char code = value.Length > 0 && value != "?" ? char.ToUpperInvariant(value[0]) : lastError;
                    string text;
                    return echo + code + " " + (ErrorTexts.TryGetValue(code, out text) ? text : "Unknown error code") + "\r\n";
                case "ZT":
                    var lines = new StringBuilder();
                    foreach (string parameter in ZtParameters)
                        lines.Append(Address + parameter + Format(parameters[parameter]) + "\r\n");
                    return lines.Append(Address + "PW0\r\n").ToString();
                case "MM":
                    if (query) return echo + state + "\r\n";
                    if (value == "0" && IsReady) state = "3C";
                    else if (value == "1" && IsDisabled) state = "34";
                    else if (value != "0" && value != "1") return Fail('C');
                    else if (!IsReady && !IsDisabled) return Fail(StateError());
                    return "";
                case "PW":
                    if (query) return echo + (state == "14" ? "1" : "0") + "\r\n";
                    if (value == "1" && IsNotReferenced) state = "14";
                    else if (value == "0" && state == "14") state = "0C";
                    else if (value != "0" && value != "1") return Fail('C');
                    else return Fail(StateError());
                    return "";
                case "OR":
                    if (state == "1E") return Fail('E');
                    if (!IsNotReferenced) return Fail(StateError());
                    errors = 0;
                    // Homing here always lasts this fixed time, or OT when that is shorter,
                    // whatever the distance, where a real controller takes as long as the stage
                    // needs to find its home.
                    Move("1E", 0, Math.Min(HomingSeconds, parameters["OT"]));
                    return "";
                case "RS":
                    state = "0A";
                    position = target = errors = 0;
                    return "";
                case "ST":
                case "SP":
                    if (state == "28") { target = position; state = "33"; }
                    else if (state == "1E") { target = position; state = "0B"; }
                    return "";
                case "SA":
                    if (query) return echo + Address + "\r\n";
                    int address;
                    if (state != "14") return Fail(StateError());
                    if (!int.TryParse(value, out address) || address < 1 || address > 31) return Fail('C');
                    Address = address;
                    return "";
                case "PA":
                case "PR":
                    if (query) return echo + Format(command == "PA" ? target : step) + "\r\n";
                    double distance;
                    if (!TryParse(value, out distance)) return Fail('C');
                    if (!IsReady) return Fail(StateError());
                    double destination = command == "PA" ? distance : position + distance;
                    if (destination < parameters["SL"] || destination > parameters["SR"]) return Fail('G');
                    if (command == "PR") step = distance;
                    // Motion here runs at the constant speed VA from the first instant and ignores
                    // AC and JR, so it ends sooner than a real move, which accelerates and
                    // decelerates.
                    Move("28", destination, Math.Abs(destination - position) / parameters["VA"]);
                    return "";
                case "PT":
                    double span;
                    if (!TryParse(value, out span)) return Fail('C');
                    // The time here divides by VA alone and leaves out the acceleration that a
                    // real controller's estimate includes.
                    return echo + Format(Math.Abs(span) / parameters["VA"]) + "\r\n";
                case "SE":
                    return Fail('D');
                default:
                    if (query) return echo + Format(parameters[command]) + "\r\n";
                    double number;
                    if (!TryParse(value, out number) || !InRange(command, number)) return Fail('C');
                    if (state != "14" && !(RunTimeParameters.Contains(command) && (IsReady || IsDisabled || IsNotReferenced)))
                        return Fail(StateError());
                    parameters[command] = number;
                    return "";
            }
        }

        bool IsNotReferenced { get { return string.CompareOrdinal(state, "0A") >= 0 && string.CompareOrdinal(state, "11") <= 0; } }
        bool IsReady { get { return state == "32" || state == "33" || state == "34" || state == "35"; } }
        bool IsDisabled { get { return state == "3C" || state == "3D"; } }

        char StateError()
        {
            if (IsNotReferenced) return 'H';
            if (state == "14") return 'I';
            if (IsDisabled) return 'J';
            if (IsReady) return 'K';
            if (state == "1E") return 'L';
            if (state == "28") return 'M';
            return 'D';
        }

        string Fail(char error)
        {
            lastError = error;
            return "";
        }

        bool InRange(string command, double value)
        {
            switch (command)
            {
                case "SL": return value <= 0;
                case "SR": return value >= 0;
                case "VA":
                case "AC":
                case "OH":
                case "OT":
                case "FRS": return value > 0;
                default: return value >= 0;
            }
        }

        void Move(string movingState, double destination, double seconds)
        {
            state = movingState;
            start = position;
            target = destination;
            motionStart = clock.Elapsed.TotalSeconds;
            motionSeconds = seconds;
        }

        /// <summary>Advances a move or a homing with the time elapsed since it started.</summary>
        void Update()
        {
            if (state != "28" && state != "1E") return;
            double elapsed = clock.Elapsed.TotalSeconds - motionStart;
            if (state == "1E" && elapsed >= motionSeconds && motionSeconds < HomingSeconds)
            {
                // Homing that outlasts OT: homing time-out error, NOT REFERENCED from HOMING.
                position = start + (target - start) * motionSeconds / HomingSeconds;
                errors |= 0x40;
                state = "0B";
            }
            else if (elapsed >= motionSeconds)
            {
                position = target;
                state = state == "1E" ? "32" : "33";
            }
            else
                position = start + (target - start) * elapsed / motionSeconds;
        }

        static bool TryParse(string text, out double value)
        {
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        static string Format(double value)
        {
            return value.ToString("0.######", CultureInfo.InvariantCulture);
        }
    }
}
