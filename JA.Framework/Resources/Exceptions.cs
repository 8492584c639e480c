using System;

namespace JA.Framework.Resources.Exceptions
{
    /// <summary>A parameter holds a value the callee cannot use.</summary>
    public class InvalidParameterException : Exception
    {
        public InvalidParameterException(string parameterName)
            : base(string.Format("Invalid parameter: {0}", parameterName)) { }
    }

    public class InvalidNullParameterException : InvalidParameterException
    {
        public InvalidNullParameterException(string parameterName) : base(parameterName) { }
    }

    /// <summary>A field or property of source holds a value that cannot be used.</summary>
    public class InvalidFieldValueException : Exception
    {
        public InvalidFieldValueException(object source, string fieldName)
            : base(string.Format("Invalid value in {0}.{1}", source == null ? "?" : source.GetType().Name, fieldName)) { }
    }

    /// <summary>A member of source returned a value that cannot be used.</summary>
    public class InvalidReturnedValueException : Exception
    {
        public InvalidReturnedValueException(object source, string memberName)
            : base(string.Format("Invalid value returned by {0}.{1}", source == null ? "?" : source.GetType().Name, memberName)) { }
    }

    public class EntityNotFoundException : Exception
    {
        public EntityNotFoundException(Type dtoType, Guid id)
            : base(string.Format("{0} {1} not found", dtoType.Name, id)) { }
    }

    /// <summary>Start-up must stop quietly.</summary>
    public class CloseApplicationException : Exception { }

    /// <summary>The installation holds no licence that allows the program to run.</summary>
    public class NoValidLicenceException : Exception { }
}
