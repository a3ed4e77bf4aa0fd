// Stand-in for the host program's common components: parameter checks.
using System;

namespace CalroVex.CommonComponents.General
{
    public static class CheckParameter
    {
        public static void ForNull(object parameter, string name)
        {
            if (parameter == null)
                throw new ArgumentNullException(name);
        }

        public static void ForAsFailure(object castResult, string name)
        {
            if (castResult == null)
                throw new ArgumentException("The parameter is not of the expected type.", name);
        }
    }
}
