/*
 * Receives UTF-8 messages from a ZeroMQ subscriber socket and hands each one to two handler lists:
 * one called on the worker thread, and one marshalled to a form control's thread. The
 * comma-separated id list in _subID mirrors the socket's topic filters. SubID replaces that list
 * wholesale, while AddSubID, UnSubID and UnSubIDAll edit the list and the socket together. NetWork
 * keeps receiving until isStop is set or a receive throws.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using ZeroMQ;

namespace CoreNet
{
    public partial class NetSUB : NetBase
    {
        private Control _c_OnReceiveFrom;
        /// <summary>
        /// Comma-separated topic ids; null means no list, and an empty string means everything is
        /// subscribed.
        /// </summary>
        private string _subID;

        public string SubID
        {
            get { return _subID; }
            set
            {
                // Null is ignored, and so is an unchanged list, so assigning the same value again
                // does not reset the socket's filters.
                if (value == _subID || value == null)
                    return;
                _subID = value;
                sock.UnsubscribeAll();
                // An empty string subscribes to every message instead of to no topic.
                if (_subID == "")
                {
                    sock.SubscribeAll();
                    return;
                }
                // Each id becomes a separate UTF-8 prefix filter; "a,b" gives two filters,
                // matching any message that starts with a or with b.
                var ids = value.Split(',');
                foreach (var id in ids)
                {
                    sock.Subscribe(Encoding.UTF8.GetBytes(id));
                }
            }
        }

        public string Address;

        public bool isInitOk = false;

        public void AddSubID(string subID)
        {
            // Skips ids already in the list, so the socket never gets the same filter twice. After
            // UnSubIDAll the list is null and the id starts a new one.
            var all = (_subID ?? "").Split(',');
            foreach (var id in all)
            {
                if (id == subID)
                {
                    return;
                }
            }
            // The first id after a null list stands alone; later ones are appended after a comma.
            _subID = _subID == null ? subID : _subID + "," + subID;
            sock.Subscribe(Encoding.UTF8.GetBytes(subID));
        }

        public void UnSubID(string subID)
        {
            // Removes only entries equal to the id, so longer ids containing its text stay intact.
            // After UnSubIDAll nothing is subscribed, so there is nothing to remove.
            if (_subID == null) return;
            var remaining = new List<string>(_subID.Split(','));
            remaining.RemoveAll(id => id == subID);
            _subID = string.Join(",", remaining.ToArray());
            sock.Unsubscribe(Encoding.UTF8.GetBytes(subID));
            // Collapses any double comma in the list; a leading or trailing comma can remain.
            _subID = _subID.Replace(",,", ",");
        }

        public void UnSubIDAll()
        {
            // Null makes the next SubID assignment apply even if it repeats the old list.
            this._subID = null;
            sock.UnsubscribeAll();
        }

        private DelReceive _InvokeToForm;

        public event DelReceive OnReceiveEventForm
        {
            add
            {
                DelReceive oldvalue, locatedValue, newvalue;
                do
                {
                    oldvalue = _InvokeToForm;
                    locatedValue = oldvalue;
                    // Lock-free add: the list is rebuilt from a snapshot, and the loop retries if
                    // another thread swapped the field in the meantime.
                    newvalue = (DelReceive)Delegate.Combine(locatedValue, value);

                } while (System.Threading.Interlocked.CompareExchange<DelReceive>(ref _InvokeToForm, newvalue, locatedValue) != locatedValue);
            }
            remove
            {
                DelReceive oldvalue, locatedValue, newvalue;
                do
                {
                    oldvalue = _InvokeToForm;
                    locatedValue = oldvalue;
                    // Same retry loop as add, removing the handler from the latest snapshot.
                    newvalue = (DelReceive)Delegate.Remove(locatedValue, value);

                } while (System.Threading.Interlocked.CompareExchange<DelReceive>(ref _InvokeToForm, newvalue, locatedValue) != locatedValue);
            }
        }

        private DelReceive _InvokeToThread;

        public event DelReceive OnReceiveEventThread
        {
            add
            {
                DelReceive oldvalue, locatedValue, newvalue;
                do
                {
                    oldvalue = _InvokeToThread;
                    locatedValue = oldvalue;
                    // Same compare-and-swap pattern as the form event.
                    newvalue = (DelReceive)Delegate.Combine(locatedValue, value);

                } while (System.Threading.Interlocked.CompareExchange<DelReceive>(ref _InvokeToThread, newvalue, locatedValue) != locatedValue);
            }
            remove
            {
                DelReceive oldvalue, locatedValue, newvalue;
                do
                {
                    oldvalue = _InvokeToThread;
                    locatedValue = oldvalue;
                    newvalue = (DelReceive)Delegate.Remove(locatedValue, value);

                } while (System.Threading.Interlocked.CompareExchange<DelReceive>(ref _InvokeToThread, newvalue, locatedValue) != locatedValue);
            }
        }

        public override void NetWork()
        {
            string text = "";
            while (isStop == false)
            {
                text = "";
                try
                {
                    // Blocks until a message arrives; any exception ends this pass of the loop.
                    text = sock.Receive(Encoding.UTF8);
                }
                catch (Exception)
                {
                    break;
                }
                if (_InvokeToThread != null)
                {
                    // Thread handlers run synchronously on the worker thread and receive text by
                    // ref, so any change they make is what the form handlers are given.
                    _InvokeToThread(ref text);
                }
                if (_c_OnReceiveFrom != null)
                {
                    try
                    {
                        // Control.Invoke blocks the worker until RaiseFormReceive has run on the
                        // control's UI thread. Failures, such as a disposed control, are swallowed
                        // so that receiving continues.
                        _c_OnReceiveFrom.Invoke(new DelReceive(RaiseFormReceive), text);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return;
        }

        /// <summary>
        /// Runs on the control's thread; a ref change made by form handlers does not flow back to
        /// the receive loop.
        /// </summary>
        private void RaiseFormReceive(ref string o)
        {
            if (_InvokeToForm != null)
            {
                _InvokeToForm(ref o);
            }
        }
    }
}
