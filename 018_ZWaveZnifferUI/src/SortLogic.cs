/*
 * Orders captured frames for a data grid column. The constructor picks a comparison by the
 * column's sort path and bakes the direction in as a factor of 1 or -1. Compare then casts both
 * objects to DataItem and runs that comparison.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using ZWave.ZnifferApplication.Data;

namespace ZWaveZnifferUI
{
    public class SortLogic : IComparer
    {
        public delegate int SortDelegate(DataItem arg1, DataItem arg2);

        public SortDelegate _compare;

        public SortLogic(ListSortDirection direction, DataGridColumn column)
        {
            // Multiplying by -1 flips every result, so one comparison serves both directions.
            int dir = direction == ListSortDirection.Ascending ? 1 : -1;

            switch (column.SortMemberPath)
            {
                case "LineNo":
                    _compare = (x, y) => (x.LineNo.CompareTo(y.LineNo)) * dir;
                    break;
                case "Content.Speed":
                    _compare = (x, y) => (x.Speed.CompareTo(y.Speed)) * dir;
                    break;
                case "Source":
                    _compare = (x, y) => (x.Source.CompareTo(y.Source)) * dir;
                    break;
                case "Destination":
                    _compare = (x, y) => (SortDestination(x, y)) * dir;
                    break;
                case "HomeId":
                    _compare = (x, y) => (SortHomeId(x, y)) * dir;
                    break;
                // Other sort paths leave _compare null, and Compare then answers -1 for every
                // pair.
                default:
                    break;
            }
        }

        int IComparer.Compare(object X, object Y)
        {
            if (_compare != null)
                return _compare((DataItem)X, (DataItem)Y);
            return -1;
        }

        public int SortDestination(DataItem x, DataItem y)
        {
            int compare = 0;
            // In ascending order, frames without a destination sort after those with one. When the
            // destinations are not both one byte, x gets -1 if its destination is one byte long
            // and 1 otherwise.
            if (x.Destination == null && y.Destination != null)
                compare = 1;
            else if (x.Destination != null && y.Destination == null)
                compare = -1;
            else if (x.Destination != null && y.Destination != null)
            {
                if (x.Destination.Length == 1 && y.Destination.Length == 1)
                    compare = x.Destination[0].CompareTo(y.Destination[0]);
                else if (x.Destination.Length == 1)
                    compare = -1;
                else
                    compare = 1;
            }

            return compare;
        }
        public int SortHomeId(DataItem x, DataItem y)
        {
            int compare = 0;
            // A missing HomeId sorts last in ascending order. Two 4-byte ids compare as UInt32 in
            // the machine's byte order; on little-endian, [1,0,0,0] (1) comes before [0,1,0,0]
            // (256). Any other length pair, or two nulls, compares equal.
            if (x.HomeId == null && y.HomeId != null)
                compare = 1;
            else if (x.HomeId != null && y.HomeId == null)
                compare = -1;
            else if (x.HomeId != null && x.HomeId.Length == 4 && y.HomeId != null && y.HomeId.Length == 4)
                compare = BitConverter.ToUInt32(x.HomeId, 0).CompareTo(BitConverter.ToUInt32(y.HomeId, 0));

            return compare;
        }
    }
}
