/*
 * Holds an int that may be set only once: a second assignment to Action throws FormatException,
 * and reading it before any assignment returns 0.
 */
using System;

namespace LorroTia
{
    public class tAction
    {
        private const int kMaxCount = 1;
        private int _count = 0;
        private int _value;

        public int Action
        {
            set
            {
                if (_count >= kMaxCount)
                {
                    throw new FormatException(); // this is only supposed to be set once
                }

                _count++;
                _value = value;
            }

            get
            {
                return _value;
            }
        }
    }
}
