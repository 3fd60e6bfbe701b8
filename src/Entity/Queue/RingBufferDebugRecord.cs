/*
 * Fixed-size circular queue of DebugRecord references. _nHead points at the oldest slot and _nTail
 * at the next slot to write, and equal indexes mean the queue is empty. Enqueue never fails: when
 * the queue is full it drops the oldest record, so at most size − 1 records are held. Enqueue,
 * Dequeue, Clear, Peek and GetAllData lock on the backing array. Count, Tail, the index lookups
 * and the emptiness checks that run before those locks read the indexes without locking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WeatherSensor_Pro.Entity.Debug;

namespace WeatherSensor_Pro.Entity.Queue
{
    class RingBufferDebugRecord
    {
        private readonly DebugRecord[] _buffer;
        private readonly int _nSize;
        public int _nHead;
        public int _nTail;



        /// <summary>
        /// With 10 slots, head 7 and tail 2, the data wraps around the end of the array, so Count
        /// is 2 + 10 − 7 = 5.
        /// </summary>
        public int Count
        {
            get
            {
                if (_nTail == _nHead)
                    return 0;
                return _nTail > _nHead ? _nTail - _nHead : _nTail + _nSize - _nHead;
            }

        }
        public int HeadIndex { get { return _nHead; } }
        public int TailIndex { get { return _nTail; } }

        public RingBufferDebugRecord(int nMaxLen)
        {
            _nSize = nMaxLen;
            _nTail = 0;
            _nHead = 0;

            _buffer = new DebugRecord[nMaxLen];
        }


        /// <summary>
        /// Returns size minus Count. An empty 10-slot queue therefore reports 10, although only 9
        /// records fit before the oldest is dropped.
        /// </summary>
        public int get_queue_left_size()
        {
            return (_nSize - (_nTail - _nHead + _nSize) % _nSize);
        }

        /// <summary>
        /// Push
        /// </summary>
        /// <param name="nData"></param>
        public void Enqueue(DebugRecord nData)
        {
            lock (_buffer)
            {
                _buffer[_nTail] = nData;
                // If tail lands on head after advancing, the queue is full, so head moves on and
                // the oldest record is lost. With 4 slots, head 0 and tail 3, the next Enqueue
                // writes slot 3, sets tail to 0 and head to 1, and leaves 3 records.
                _nTail = (_nTail + 1) % _nSize;
                if (_nTail == _nHead)
                    _nHead = (_nHead + 1) % _nSize;
            }
        }


        /// <summary>
        /// POP
        /// </summary>
        /// <returns></returns>
        public DebugRecord Dequeue()
        {
            if (_nTail == _nHead) throw new InvalidOperationException("队列为空");

            lock (_buffer)
            {
                DebugRecord nData = _buffer[_nHead];
                _nHead = (_nHead + 1) % _nSize;
                return nData;
            }
        }

        /// <summary>
        /// Resets only the indexes; the old references stay in the array until later Enqueue calls
        /// overwrite them.
        /// </summary>
        public void Clear()
        {
            // Same lock as Enqueue and Dequeue, so a reset cannot interleave with them.
            lock (_buffer)
            {
                _nTail = 0;
                _nHead = 0;
            }
        }

        public DebugRecord Peek()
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

        public DebugRecord Tail()
        {
            if (_nTail == _nHead) throw new InvalidOperationException("队列为空");

            // Returns the newest record. When tail is 0, that record sits in the last slot.
            return _nTail == 0 ? _buffer[_nSize - 1] : _buffer[_nTail - 1];
        }

        public DebugRecord GetDataByIndex(int nDataIndex)
        {
            int nIndexOfPos = GetPosByIndex(nDataIndex);

            return GetDataByPos(nIndexOfPos);
        }

        public int GetPosByIndex(int nIndex)
        {
            if (nIndex >= _nSize)
                throw new InvalidOperationException("非法索引");
            if (_nTail == _nHead) throw new InvalidOperationException("队列为空");

            // Maps a zero-based offset from the oldest record to an array slot. With 10 slots,
            // head 8 and offset 3, the sum 11 wraps to slot 1; that slot must lie inside the
            // stored range, or an exception is thrown.
            int nIndexOfPos = _nHead + nIndex;

            if (nIndexOfPos >= _nSize)
                nIndexOfPos -= _nSize;

            if (IsExistsThePos(nIndexOfPos))
                return nIndexOfPos;
            else
                throw new InvalidOperationException("指定索引处超出范围");
        }

        public DebugRecord GetDataByPos(int nPos)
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

            // When tail is below head, the data wraps, so the valid slots are those below tail
            // plus those from head upward.
            if (_nTail > _nHead)
                return (nPos >= _nHead && nPos < _nTail);
            else
                return nPos < _nTail || nPos >= _nHead;
        }

        public DebugRecord[] GetAllData()
        {
            // An empty queue returns null rather than an empty array; otherwise records are copied
            // oldest first.
            if (_nTail == _nHead) return null;

            lock (_buffer)
            {
                List<DebugRecord> list = new List<DebugRecord>();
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
