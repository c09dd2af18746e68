/*
 * Keeps a capped list of named positions for several axes, newest first. It raises Inserted,
 * Deleted, Renamed, Reseted and Changed so a bound view can mirror every edit in the same order.
 * ConfigurationString turns the list into one ';'-separated string and rebuilds it from that
 * string. Goto sends a stored position to the devices registered through initializeInterface; an
 * axis with no registered device is skipped, so devices must be registered before Goto can move
 * them. A running counter, reset only when the list is reloaded, supplies default names.
 */
using System;
using System.Globalization;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;


using Pelrevan.CONEXPP.AppletFormInterface;
using System.Collections.Generic;

namespace Pelrevan.CONEXPP.AppletToolBox
{
    /// <summary>
    /// Keeps a list of memorized multi-axis positions.
    /// </summary>
    public class MemorizedPositionManager
    {
        #region Constructor
        public MemorizedPositionManager(int nbAxes)
        {
            maxAxes = nbAxes;
            // The array has one slot per axis and starts all null until initializeInterface fills
            // it.
            m_Device = new IMoveableDeviceInterface[maxAxes];
         }
        #endregion
        #region Device Interface
        /// <summary>
        /// Axis indices run from 0 to nbAxes - 1; other indices are ignored.
        /// </summary>
        public void initializeInterface(int index, IMoveableDeviceInterface dev)
        {
            if (index < maxAxes)
            {
                m_Device[index] = dev;
            }
        }
        #endregion
       #region Properties
        public string ConfigurationString
        {
            get
            {
                // Each position takes maxAxes + 1 fields: its name, then one value per axis. For
                // example, with 2 axes, "A" {0:1.5, 1:-2} followed by "B" {0:3} gives
                // "A;1.500000;-2.000000;B;3.000000;" under a '.' culture. An axis missing from
                // Positions leaves a null slot, which String.Join writes as an empty field.
                string[] tmpStrArr = new string[memorizePositions.Count * (maxAxes + 1)];

                for (int i = 0; i < memorizePositions.Count; i++)
                {
                    tmpStrArr[i * (maxAxes + 1)] = memorizePositions[i].Name;

                    for (int j = 1; j < maxAxes + 1; j++)
                    {
                        if (memorizePositions[i].Positions.ContainsKey(j - 1))
                        {
                            double value = memorizePositions[i].Positions[j - 1];
                            tmpStrArr[i * (maxAxes + 1) + j] = value.ToString("F6", CultureInfo.CurrentCulture.NumberFormat);
                        }
                    }
                }
                return String.Join(";", tmpStrArr);
            }
            set
            {
                // Reseted fires after the clear and before any Inserted, so a listener can empty
                // its view first. Changed is not raised by this setter.
                memorizePositions.Clear();

                if (Reseted != null)
                {
                    Reseted();
                }

                currentMemorizePositionsIndex = 0;
                string str = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
                double double_temp;

                string[] temp_arr = value.Split(';');
                // Text whose field count is not a whole number of records loads nothing. An empty
                // string splits into one field, so it also just leaves the list empty.
                if ((temp_arr.Length != 0) && ((temp_arr.Length % (maxAxes + 1))) == 0)
                {
                    // Records are read from the last one back to the first, and each is inserted
                    // at index 0. The final order therefore matches the string, and so does a
                    // listener that applies each Inserted(0, …) in turn.
                    int i = temp_arr.Length - (1 + maxAxes);
                    while (i > -1)
                    {
                        MemorizePosition temp = new MemorizePosition(maxAxes);
                        temp.Name = temp_arr[i];
                        temp.Positions = new Dictionary<int, double>();
                        for (int j = 1; j < maxAxes + 1; j++)
                        {
                            // A field holding the current culture's decimal separator parses with
                            // that culture, otherwise with the invariant one, so text saved under
                            // a '.' culture still loads under a ',' culture. An empty field is an
                            // axis the position does not have; a non-numeric one throws
                            // FormatException.
                            if (temp_arr[i + j].Length == 0)
                            {
                                continue;
                            }
                            if (temp_arr[i + j].Contains(str))
                            {
                                double_temp = Convert.ToDouble(temp_arr[i + j], CultureInfo.CurrentCulture.NumberFormat);
                            }
                            else
                            {
                                double_temp = Convert.ToDouble(temp_arr[i + j], CultureInfo.InvariantCulture.NumberFormat);
                            }
                            temp.Positions.Add(j - 1, double_temp);
                        }
                        memorizePositions.Insert(0, temp);
                        // After loading, the counter equals the number of records, so the next
                        // default name continues from there. MaxMemorizePosition is not applied
                        // here.
                        currentMemorizePositionsIndex++;

                        if (Inserted != null)
                        {
                            Inserted(0, temp);
                        }
                        i = i - (1 + maxAxes);
                    }
                }
            }
        }


        /// <summary>
        /// Changing this does not trim an existing list; AddPosition drops the oldest entry while
        /// Count is at or above it, so a longer list does not grow.
        /// </summary>
        public int MaxMemorizePosition
        {
            get { return maxMemorizePosition; }
            set { maxMemorizePosition = value; }
        }

        public int CurrentMemorizePositionsIndex
        {
            get { return currentMemorizePositionsIndex; }
        }

        /// <summary>
        /// Number of positions in the list now.
        /// </summary>
        public int Count
        {
            get { return memorizePositions.Count; }
        }
        #endregion

        #region Private fields
        private const string STR_FORMAT_DOUBLE = "F4";
        private List<MemorizePosition> memorizePositions = new List<MemorizePosition>();
        private const int DEFAULT_MAX_MEMORIZE_POSITION = 5;
         /// <summary>
         /// This is the cap AddPosition keeps to; it defaults to 5.
         /// </summary>
         private int maxMemorizePosition = DEFAULT_MAX_MEMORIZE_POSITION;
        private const int DEFAULT_MAX_AXES = 2;
        private int maxAxes = DEFAULT_MAX_AXES;
        private IMoveableDeviceInterface[] m_Device;

        /// <summary>
        /// Counts positions added since the last load. Remove and Move leave it unchanged, so
        /// default names keep rising after deletions.
        /// </summary>
        private int currentMemorizePositionsIndex;
        #endregion

        #region Public delegate and events
        public delegate void RenameHandler(int index, string name);
        public event RenameHandler Renamed;

        public delegate void InsertHandler(int index, MemorizePosition newMemorizePosition);
        public event InsertHandler Inserted;

        public delegate void DeleteHandler(int index);
        public event DeleteHandler Deleted;

        public delegate void ListChangeHandler();
        public event ListChangeHandler Reseted;

        public event ListChangeHandler Changed;
        #endregion

        #region Public manipulating methods

        public MemorizePosition GetMemorizePosition(int index)
        {
            return memorizePositions[index];
        }

        public MemorizePosition AddPosition(Dictionary<int, double> positions)
        {
            MemorizePosition temp = new MemorizePosition(maxAxes);
            // The name comes from the counter, not from Count. For example, after 3 loaded records
            // and 2 removals, the next name is still "Position #4".
            temp.Name = String.Format("Position #{0}", currentMemorizePositionsIndex + 1);
            // The caller's dictionary is stored by reference, so later changes made through it
            // show up in this position.
            temp.Positions = positions;
            if (memorizePositions.Count >= maxMemorizePosition)
            {
                // The newest entry sits at index 0, so the last index holds the oldest entry.
                // Deleted is raised before Inserted so a mirrored list stays in step.
                int index = memorizePositions.Count - 1;
                memorizePositions.RemoveAt(index);

                if (Deleted != null)
                {
                    Deleted(index);
                }
            }

            memorizePositions.Insert(0, temp);
            currentMemorizePositionsIndex++;

            if (Inserted != null)
            {
                Inserted(0, temp);
            }

            if (Changed != null)
            {
                Changed();
            }
            return temp;
        }

        /// <summary>
        /// A ';' in the name would split it in ConfigurationString, so it is kept as ','.
        /// </summary>
        public void Rename(int index, string newName)
        {
            newName = newName.Replace(';', ',');
            memorizePositions[index].Name = newName;

            if (Renamed != null)
            {
                Renamed(index, newName);
            }

            if (Changed != null)
            {
                Changed();
            }
        }

        public void Goto(int index)
        {
            // Only axes present in this position move. Keys at or above maxAxes, and axes with no
            // registered device, are skipped.
            foreach (int i in memorizePositions[index].Positions.Keys)
            {
                if (i < maxAxes && m_Device[i] != null)
                {
                    m_Device[i].MoveAbsolute(memorizePositions[index].Positions[i]);
                }
            }
         }

        public void Move(int currentIndex, int newIndex)
        {
            // newIndex refers to the list after the removal. For example, [A,B,C] with Move(0, 2)
            // becomes [B,C] and then [B,C,A]. Deleted and Inserted fire in that same order.
            MemorizePosition temp = memorizePositions[currentIndex];

            memorizePositions.RemoveAt(currentIndex);
            if (Deleted != null)
            {
                Deleted(currentIndex);
            }

            memorizePositions.Insert(newIndex, temp);
            if (Inserted != null)
            {
                Inserted(newIndex, temp);
            }

            if (Changed != null)
            {
                Changed();
            }
        }

        public void Remove(int index)
        {
            memorizePositions.RemoveAt(index);

            if (Deleted != null)
            {
                Deleted(index);
            }

            if (Changed != null)
            {
                Changed();
            }
        }
        #endregion

        #region MemorizePosition
        /// <summary>
        /// One stored position: Name is shown by ToString, and Positions maps an axis index to its
        /// value.
        /// </summary>
        public class MemorizePosition
        {
            public string Name;
            public Dictionary<int, double> Positions;

            private string pointStr = String.Empty;
            private int maxAxes =2;
            public MemorizePosition(int nbAxes)
            {
                maxAxes = nbAxes;
            }
            
            public string PointStr
            {
                get
                {
                    // The text is built once and cached, so later changes to Positions do not show
                    // up in PointStr. Values use four decimals; a missing axis becomes an empty
                    // part. For example, with 2 axes, {0:1.5} gives "1.5000 - ".
                    if (String.IsNullOrEmpty(pointStr))
                    {
                        string[] tmpStrArr = new string[maxAxes];

                        foreach (int i in Positions.Keys)
                        {
                            if (i < maxAxes)
                            {
                                tmpStrArr[i] = Positions[i].ToString(STR_FORMAT_DOUBLE);
                            }
                        }

                        pointStr = String.Format("{0}", String.Join(" - ", tmpStrArr));
                    }

                    return pointStr;
                }
            }

            public override string ToString()
            {
                return Name;
            }
        }
        #endregion
    }

}
