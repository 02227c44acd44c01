/*
 * Event data for Validating, carrying the object being validated; the constructor rejects null, so
 * handlers can use ValidationObject without checking it.
 */
using System;


namespace Cylaza.BusinessEntities.Validation
{
    public sealed class ValidationEventArguments : EventArgs
    {
        #region private members

        private IValidationObject _validationObject;

        #endregion


        #region public members

        public ValidationEventArguments(IValidationObject validationObject)
        {
            if (validationObject == null)
            {
                throw new ArgumentNullException("validationObject");
            }

            _validationObject = validationObject;
        }

        public IValidationObject ValidationObject
        {
            get { return _validationObject; }
        }

        #endregion
    }
}
