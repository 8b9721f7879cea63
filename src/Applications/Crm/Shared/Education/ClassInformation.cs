/*
 * Specializes event information for class records: it reuses the EventInformation retrieval
 * helpers with the class entity name and business object, and adds the class's credits.
 */
using System;
using System.Collections.Generic;
using Belvidex.Applications.Crm.Shared.Events;
using Belvidex.Components.Crm.BusinessObjects.Education;

namespace Belvidex.Applications.Crm.Shared.Education
{
    public class ClassInformation : EventInformation
    {
        public decimal Credits
        {
            // The cast holds because the retrievals below create Event as a ClassBusinessObject; a
            // class without credits gives 0.
            get { return ((ClassBusinessObject)Event).belvidex_credits ?? 0; }
        }

        public static IEnumerable<ClassInformation> RetrieveCurrentClassInformation()
        {
            return RetrieveCurrent<ClassInformation, ClassBusinessObject>(ClassBusinessObject.CrmEntityTypeName);
        }

        public static ClassInformation RetrieveClassInformation(Guid classId)
        {
            return Retrieve<ClassInformation, ClassBusinessObject>(ClassBusinessObject.CrmEntityTypeName, classId);
        }
    }
}
