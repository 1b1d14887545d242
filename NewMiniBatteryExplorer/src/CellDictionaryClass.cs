/*
 * Stores named numeric cell parameters in a string-keyed map. Callers add each name once, then
 * read or overwrite values by name, and an unknown name returns false instead of throwing.
 */
using System;
using System.Collections.Generic;
using DataLayer;

namespace NewMiniBatteryExplorer
{
    public class CellDictionaryClass
    {
        // Cell parameters in key / value pairs
        private Dictionary<String, Double> _cellParameters = new Dictionary<string, double>(1);

        /// <summary>
        /// Add throws ArgumentException on a duplicate name, so use SetValue to change an existing
        /// value.
        /// </summary>
        public void AddParameter(String ParmName, Double Value) { _cellParameters.Add(ParmName, Value); }
        // Gets
        public Int32 ParmCount { get { return _cellParameters.Count; } }
        /// <summary>
        /// Each call builds a fresh array in the same order as ParmValues, so index i in both
        /// refers to one parameter.
        /// </summary>
        public String[] ParmNames { get { String[] a = new String[_cellParameters.Count]; _cellParameters.Keys.CopyTo(a, 0); return a; } }
        public Double[] ParmValues { get { Double[] a = new Double[_cellParameters.Count]; _cellParameters.Values.CopyTo(a, 0); return a; } }
        // Set
        public Boolean SetValue(String parm, Double Value) { if (!_cellParameters.ContainsKey(parm)) return false;
            else
            {
                // Only existing names get here, so this overwrites and never adds.
                _cellParameters[parm] = Value;
                return true;
            }
        }
        // Get where GetValue(parName,out var);
        public Boolean GetValue(String parm, out Double Value)
        {
            if (!_cellParameters.ContainsKey(parm))
            {
                // A stored 0.0 reads the same, so only the return value tells a missing name
                // apart.
                Value =  0.0;
                return false;
            }
            else
            {
                _cellParameters.TryGetValue(parm, out Value);
                return true;
            }
        }
        public void DeleteAll() { _cellParameters.Clear(); }
    }
}
