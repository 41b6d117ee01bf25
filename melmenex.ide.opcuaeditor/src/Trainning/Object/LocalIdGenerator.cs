/*
 * Implements IUniqueIdGenerator explicitly: each of its six members calls the base
 * DefaultUniqueIdGenerator method of the same name with the same arguments and returns its result,
 * so calls made through the interface behave as the base class defines them.
 */
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.Utilities;
using System;

namespace Trainning.Object
{
    class LocalIdGenerator : DefaultUniqueIdGenerator, IUniqueIdGenerator
    {
        #region IUniqueIdGenerator Members
        void IUniqueIdGenerator.Reset()
        {
            base.Reset();
        }
        long IUniqueIdGenerator.GetNext(bool bMarkAsUsed)
        {
            return base.GetNext(bMarkAsUsed);
        }
        void IUniqueIdGenerator.Use(long nId)
        {
            base.Use(nId);
        }
        bool IUniqueIdGenerator.IsUsed(long nId)
        {
            return base.IsUsed(nId);
        }
        void IUniqueIdGenerator.RestoreFromString(string st)
        {
            base.RestoreFromString(st);
        }
        string IUniqueIdGenerator.StoreToString()
        {
            return base.StoreToString();
        }
        #endregion
    }
}
