using System;
using System.Text;

namespace renrorel
{
    public class NormalOpTimeEncoder
    {
        public NormalOpTimeEncoder(string strEncodedNOT)
        {
            _Days = strEncodedNOT.Split(",".ToCharArray());
            if (_Days.Length < 7)
            {
                //string contains incorrect number of fields.
                _Days = new string[7];
                //allways give default empty value. so the user can edit. 
                //( for the case where the user could accidentaly lose the Normal OP profile
                //and hit cancel later on )
                for (int i = 0; i < 7; i++)
                {
                    _Days[i] = "0x0";
                }
            }

        }
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < 7; i++)
            {
                sb.Append(_Days[i] + ",");
            }
            return sb.ToString();
        }
        /// <summary>
        /// day: 0-6, sun-sat, hour: 0-23
        /// </summary>
        public bool this[int day, int hour]
        {
            get
            {

                int dayNum = Convert.ToInt32(_Days[day], 16);
                return GetBit(dayNum, hour);
            }
            set
            {

                int num = Convert.ToInt32(_Days[day], 16);
                _Days[day] = Convert.ToString(SetBit(num, hour, value), 16);
            }
        }

        int SetBit(int number, int bitPos, bool selection)
        {
            int bitVal = (1 << bitPos);
            if (selection)
                return number |= bitVal;
            else
                return number &= ~bitVal;
        }

        bool GetBit(int number, int bitPos)
        {
            int bitVal = (1 << bitPos);
            if ((bitVal & number) == 0)
                return false;
            else
                return true;

        }
        private string[] _Days;

    }
}
