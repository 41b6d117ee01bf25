/*
 * Creates Structured Text POUs and other objects in a project's structured view and tags the
 * non-editable ones as generated. CreatePOU builds a POU, writes its declaration and ST body, then
 * passes it to AddObjToFolder. AddObjToFolder picks the POU pool or the devices view, inserts the
 * object under a folder with a fresh GUID and, when bEditable is false, attaches an
 * AutoGenProperty through the object manager. The property goes on after insertion, because
 * AddProperty looks the object up by that new GUID.
 */
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.ImplementationObject;
using _3S.CoDeSys.POUObject;
using _3S.CoDeSys.STObject;
using _3S.CoDeSys.VarDeclObject;
using System;

namespace melmenex.ide.opcuaeditor.Commons
{
    class POUHelpr
    {
        #region Statics

        public static readonly Guid GUID_DDG_GEN = new Guid("490b4003-d678-4d7a-86ec-e98d78df63b7");

        public static readonly Guid GUID_SVDEVICES = new Guid("d9b2b2cc-ea99-4c3b-aa42-1e5c49e65b84");

        // The POU pool can be accessed as the so-called structured view with the pre-defined GUID “{21AF5390-2942-461a-BF89-951AAF6999F1}”
        public static readonly Guid GUID_SVPOUS = new Guid("21af5390-2942-461a-bf89-951aaf6999f1");


        public static Guid CreatePOU(int nProj, Guid gdApp, Guid gdFolder, string stName, string stDeclaration, string stImplCode, bool bEditable)
        {
            IPOUObject pou = APEnvironment.CreatePOUObject();

            SetVarDecl(pou.Interface, stDeclaration);

            IImplementationObject io = pou.Implementation
                = APEnvironment.CreateSTImplementationObject();
            ((ISTImplementationObject)io).TextDocument.Text = (bEditable ? string.Empty : "") + stImplCode;
            
            // An empty application GUID puts the POU in the POU pool; any other value uses the
            // devices view, with gdFolder naming the parent node there.
            return AddObjToFolder(nProj, stName, gdFolder, pou, gdApp == Guid.Empty, bEditable);
        }

        /// <summary>
        /// The interface must be a text declaration object; any other kind makes the cast throw
        /// InvalidCastException.
        /// </summary>
        private static void SetVarDecl(IVarDeclObject vdo, string stDecl)
        {
            ((ITextVarDeclObject)vdo).TextDocument.Text = stDecl;
        }

        private static Guid AddObjToFolder(IStructuredView sv, string stName, Guid gdFolder, IObject o, bool bEditable)
        {
            ISVNode svnFolder = sv.GetNode(gdFolder);
            // The GUID is made here and returned, so the caller can reach the new object
            // afterwards.
            Guid gdObj = Guid.NewGuid();
            svnFolder.AddObject(gdObj, o, stName, -1);
            AddAutoGenProperty(sv.ProjectHandle, gdObj, bEditable);

            return (gdObj);
        }

        private static void AddAutoGenProperty(int nProj, Guid gdObj, bool bEditable)
        {
            if (!bEditable)
            {
                AddProperty(nProj, gdObj, new AutoGenProperty());
            }
        }

        public static void AddProperty(int nProj, Guid gdObj, IObjectProperty p)
        {
            IObjectManager om = APEnvironment.ObjectMgr;
            // The meta object is checked out for modification, changed, and written back with
            // SetObject.
            IMetaObject mo = om.GetObjectToModify(nProj, gdObj);
            mo.AddProperty(p);
            om.SetObject(mo, true, null);
        }

        public static Guid AddObjToFolder(int nProj, string stName, Guid gdFolder, IObject o, bool bInPOUPool, bool bEditable)
        {
            return (AddObjToFolder(GetSV(nProj, bInPOUPool), stName, gdFolder, o, bEditable));
        }

        public static IStructuredView GetSV(int nProj, bool bPOU)
        {
            IObjectManager om = APEnvironment.ObjectMgr;
            return (om.GetStructuredView(nProj, GetSVGuid(bPOU)));
        }

        /// <summary>
        /// True selects the POU pool view, false the devices view.
        /// </summary>
        private static Guid GetSVGuid(bool bPOU)
        {
            return (bPOU ? GUID_SVPOUS : GUID_SVDEVICES);
        }
        #endregion 
    }
}
