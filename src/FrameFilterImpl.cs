using System;
using System.Collections;

namespace TIS.Imaging
{
    /// <summary>
    /// Base class of a managed frame filter. The native adapter reaches it through a GCHandle and
    /// routes each frame filter call to these members.
    /// </summary>
    public abstract class FrameFilterImpl
    {
        /// <summary>
        /// The filter's data parameters, found by name by SetData, GetDataLength and GetData. A
        /// derived filter registers a parameter by adding a DataParamInfo.
        /// </summary>
        protected internal ArrayList m_DataParams = new ArrayList();

        public abstract void GetSupportedInputTypes(ArrayList frameTypes);

        public abstract bool GetTransformOutputTypes(FrameType inType, ArrayList outTypes);

        public abstract bool Transform(FrameImpl src, FrameImpl dest);

        public virtual void NotifyStart(FrameType inType, FrameType outType)
        {
        }

        public virtual void NotifyStop()
        {
        }

        public virtual bool HasDialog()
        {
            return false;
        }

        public class DataParamInfo
        {
            public string m_Name;

            public Action<byte[]> m_setFunc;

            public Func<byte[]> m_getFunc;
        }
    }
}
