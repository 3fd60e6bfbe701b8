/*
 * Fixed-size circular byte queue; UtilParam creates one with 5120 slots as its shared receive
 * buffer. _nHead marks the oldest byte and _nTail the next free slot, and equal indexes mean
 * empty, so a full queue holds size − 1 bytes. Once the queue is full, each Enqueue overwrites the
 * oldest byte instead of refusing input. Enqueue, Dequeue, Clear, Peek and GetAllData lock on the
 * backing array; the other members read the public indexes directly.
 */
using System;

namespace WeatherSensor_Pro.Entity.Queue
{
    class RingBufferRev
    {
        private readonly byte[] _buffer;
        private readonly int _nSize;
        public int _nHead;
        public int _nTail;



        public int Count
        {
            get
            {
                if (_nTail == _nHead)
                    return 0;
                // With 5120 slots, head 5000 and tail 100, the bytes wrap, so Count is 100 + 5120
                // − 5000 = 220.
                return _nTail > _nHead ? _nTail - _nHead : _nTail + _nSize - _nHead;
            }

        }
        public int HeadIndex { get { return _nHead; } }
        public int TailIndex { get { return _nTail; } }

        public RingBufferRev(int nMaxLen)
        {
            _nSize = nMaxLen;
            _nTail = 0;
            _nHead = 0;

            _buffer = new byte[nMaxLen];
        }


        public int get_queue_left_size()
        {
            // Equals size − Count, which includes the slot that is never filled, so a full queue
            // still reports 1.
            return (_nSize - (_nTail - _nHead + _nSize) % _nSize);
        }

        /// <summary>
        /// Push
        /// </summary>
        /// <param name="nData"></param>
        public void Enqueue(byte nData)
        {
            lock (_buffer)
            {
                _buffer[_nTail] = nData;
                _nTail = (_nTail + 1) % _nSize;
                // Reaching head after the increment means no room is left, so head advances and
                // the oldest byte is discarded without any error to the caller.
                if (_nTail == _nHead)
                    _nHead = (_nHead + 1) % _nSize;
            }
        }


        /// <summary>
        /// POP
        /// </summary>
        /// <returns></returns>
        public byte Dequeue()
        {
            if (_nTail == _nHead) throw new InvalidOperationException("队列为空");

            lock (_buffer)
            {
                var nData = _buffer[_nHead];
                _nHead = (_nHead + 1) % _nSize;
                return nData;
            }
        }

        public void Clear()
        {
            // Same lock as Enqueue and Dequeue, so a reset cannot interleave with them.
            lock (_buffer)
            {
                // Discards every stored byte by resetting both indexes; the array contents stay as
                // they were.
                _nTail = 0;
                _nHead = 0;
            }
        }

        public byte Peek()
        {
            if (_nTail == _nHead) throw new InvalidOperationException("队列为空");

            lock (_buffer)
            {
                return _buffer[_nHead];
            }
        }
        public bool IsEmpty()
        {
            if (_nTail == _nHead)
            {
                return true;
            }
            else
            {
                lock (_buffer)
                {
                    return false;
                }

            }
        }

        public byte Tail()
        {
            if (_nTail == _nHead) throw new InvalidOperationException("队列为空");

            // Reads the most recently enqueued byte, taking slot size − 1 when tail has wrapped to
            // 0.
            return _nTail == 0 ? _buffer[_nSize - 1] : _buffer[_nTail - 1];
        }

        public byte GetDataByIndex(int nDataIndex)
        {
            int nIndexOfPos = GetPosByIndex(nDataIndex);

            return GetDataByPos(nIndexOfPos);
        }

        public int GetPosByIndex(int nIndex)
        {
            if (nIndex >= _nSize)
                throw new InvalidOperationException("非法索引");
            if (_nTail == _nHead) throw new InvalidOperationException("队列为空");

            // Turns an offset from the oldest byte into an array slot. In a 5120-slot queue, head
            // 5100 plus offset 30 gives 5130, which wraps to slot 10.
            int nIndexOfPos = _nHead + nIndex;

            if (nIndexOfPos >= _nSize)
                nIndexOfPos -= _nSize;

            if (IsExistsThePos(nIndexOfPos))
                return nIndexOfPos;
            else
                throw new InvalidOperationException("指定索引处超出范围");
        }

        public byte GetDataByPos(int nPos)
        {
            if (IsExistsThePos(nPos))
                return _buffer[nPos];

            else
                throw new InvalidOperationException("指定索引超出范围");

        }

        public bool IsExistsThePos(int nPos)
        {
            if (nPos >= _nSize || nPos < 0 || _nHead == _nTail)
                return false;

            // Unwrapped data runs from head to tail − 1. Wrapped data runs from head to the end of
            // the array, then from 0 to tail − 1.
            if (_nTail > _nHead)
                return (nPos >= _nHead && nPos < _nTail);
            else
                return nPos < _nTail || nPos >= _nHead;
        }

        public byte[] GetAllData()
        {
            // Returns null when empty. Otherwise it copies the bytes oldest first, in two runs
            // when the data wraps.
            if (_nTail == _nHead) return null;

            lock (_buffer)
            {
                System.Collections.Generic.List<byte> list = new System.Collections.Generic.List<byte>();
                if (_nHead < _nTail)
                {
                    for (int i = _nHead; i < _nTail; i++)
                        list.Add(_buffer[i]);
                }
                else
                {
                    for (int i = _nHead; i < _nSize; i++)
                        list.Add(_buffer[i]);
                    for (int i = 0; i < _nTail; i++)
                        list.Add(_buffer[i]);
                }
                return list.ToArray();
            }


        }
    }
}
