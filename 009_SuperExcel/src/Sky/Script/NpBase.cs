/*
 * Base for objects used by reference across app domains, holding an NxOp.
 */
using System;
using System.Security;

namespace Sky.Script
{
	public class NpBase : MarshalByRefObject
	{
        public NxOp np;
        public override object InitializeLifetimeService()
		{
			// A null lease means the remoted object never expires.
			return null;
		}
        public NpBase(NxOp np)
		{
            this.np = np;
        }
	}
}
