using System;

namespace Belvidex.Applications.Crm.Api.Social.HigherLogic
{
  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class GroupInfo {
      
      private string groupKeyField;
      
      private string groupNameField;
      
      private string groupTypeField;
      
      public GroupInfo() {
          this.groupKeyField = "";
          this.groupNameField = "";
          this.groupTypeField = "";
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string GroupKey {
          get {
              return this.groupKeyField;
          }
          set {
              this.groupKeyField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string GroupName {
          get {
              return this.groupNameField;
          }
          set {
              this.groupNameField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string GroupType {
          get {
              return this.groupTypeField;
          }
          set {
              this.groupTypeField = value;
          }
      }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class GroupMember {
      
      private System.DateTime endDateField;
      
      private string memberKeyField;
      
      private string memberRoleField;
      
      private System.DateTime sinceDateField;
      
      private System.DateTime startDateField;
      
      public GroupMember() {
          this.endDateField = new System.DateTime(0);
          this.memberKeyField = "";
          this.memberRoleField = "";
          this.sinceDateField = new System.DateTime(0);
          this.startDateField = new System.DateTime(0);
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01T00:00:00")]
      public System.DateTime EndDate {
          get {
              return this.endDateField;
          }
          set {
              this.endDateField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string MemberKey {
          get {
              return this.memberKeyField;
          }
          set {
              this.memberKeyField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string MemberRole {
          get {
              return this.memberRoleField;
          }
          set {
              this.memberRoleField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01T00:00:00")]
      public System.DateTime SinceDate {
          get {
              return this.sinceDateField;
          }
          set {
              this.sinceDateField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01T00:00:00")]
      public System.DateTime StartDate {
          get {
              return this.startDateField;
          }
          set {
              this.startDateField = value;
          }
      }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class EventListItem {
      
      private string endDateField;
      
      private string eventKeyField;
      
      private string startDateField;
      
      private string titleField;
      
      public EventListItem() {
          this.endDateField = "";
          this.eventKeyField = "";
          this.startDateField = "";
          this.titleField = "";
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string EndDate {
          get {
              return this.endDateField;
          }
          set {
              this.endDateField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string EventKey {
          get {
              return this.eventKeyField;
          }
          set {
              this.eventKeyField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string StartDate {
          get {
              return this.startDateField;
          }
          set {
              this.startDateField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Title {
          get {
              return this.titleField;
          }
          set {
              this.titleField = value;
          }
      }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class EventRegistrant {
      
      private string memberKeyField;
      
      private System.DateTime registrationDateField;
      
      public EventRegistrant() {
          this.memberKeyField = "";
          this.registrationDateField = new System.DateTime(0);
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string MemberKey {
          get {
              return this.memberKeyField;
          }
          set {
              this.memberKeyField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01T00:00:00")]
      public System.DateTime RegistrationDate {
          get {
              return this.registrationDateField;
          }
          set {
              this.registrationDateField = value;
          }
      }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class EventFunction {
      
      private decimal cECreditsField;
      
      private string descriptionField;
      
      private System.DateTime endDateField;
      
      private string functionKeyField;
      
      private string functionTypeField;
      
      private bool isActiveField;
      
      private string titleField;
      
      public EventFunction() {
          this.cECreditsField = 0;
          this.descriptionField = "";
          this.endDateField = new System.DateTime(0);
          this.functionKeyField = "";
          this.functionTypeField = "";
          this.isActiveField = false;
          this.titleField = "";
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0")]
      public decimal CECredits {
          get {
              return this.cECreditsField;
          }
          set {
              this.cECreditsField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Description {
          get {
              return this.descriptionField;
          }
          set {
              this.descriptionField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01T00:00:00")]
      public System.DateTime EndDate {
          get {
              return this.endDateField;
          }
          set {
              this.endDateField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string FunctionKey {
          get {
              return this.functionKeyField;
          }
          set {
              this.functionKeyField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string FunctionType {
          get {
              return this.functionTypeField;
          }
          set {
              this.functionTypeField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(false)]
      public bool IsActive {
          get {
              return this.isActiveField;
          }
          set {
              this.isActiveField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Title {
          get {
              return this.titleField;
          }
          set {
              this.titleField = value;
          }
      }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class EventInfo {
      
      private string addressLine1Field;
      
      private string addressLine2Field;
      
      private string addressLine3Field;
      
      private string cityField;
      
      private string countryField;
      
      private string descriptionField;
      
      private string detailUrlField;
      
      private string endDateField;
      
      private string eventKeyField;
      
      private string eventTypeField;
      
      private System.DateTime finalRegistrationEndDateField;
      
      private EventFunction[] functionsField;
      
      private bool isActiveField;
      
      private string postalCodeField;
      
      private string startDateField;
      
      private string stateProvinceField;
      
      private string titleField;
      
      public EventInfo() {
          this.addressLine1Field = "";
          this.addressLine2Field = "";
          this.addressLine3Field = "";
          this.cityField = "";
          this.countryField = "";
          this.descriptionField = "";
          this.detailUrlField = "";
          this.endDateField = "";
          this.eventKeyField = "";
          this.eventTypeField = "";
          this.finalRegistrationEndDateField = new System.DateTime(0);
          this.isActiveField = false;
          this.postalCodeField = "";
          this.startDateField = "";
          this.stateProvinceField = "";
          this.titleField = "";
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string AddressLine1 {
          get {
              return this.addressLine1Field;
          }
          set {
              this.addressLine1Field = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string AddressLine2 {
          get {
              return this.addressLine2Field;
          }
          set {
              this.addressLine2Field = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string AddressLine3 {
          get {
              return this.addressLine3Field;
          }
          set {
              this.addressLine3Field = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string City {
          get {
              return this.cityField;
          }
          set {
              this.cityField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Country {
          get {
              return this.countryField;
          }
          set {
              this.countryField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Description {
          get {
              return this.descriptionField;
          }
          set {
              this.descriptionField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string DetailUrl {
          get {
              return this.detailUrlField;
          }
          set {
              this.detailUrlField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string EndDate {
          get {
              return this.endDateField;
          }
          set {
              this.endDateField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string EventKey {
          get {
              return this.eventKeyField;
          }
          set {
              this.eventKeyField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string EventType {
          get {
              return this.eventTypeField;
          }
          set {
              this.eventTypeField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01T00:00:00")]
      public System.DateTime FinalRegistrationEndDate {
          get {
              return this.finalRegistrationEndDateField;
          }
          set {
              this.finalRegistrationEndDateField = value;
          }
      }
      
      /// <remarks/>
      public EventFunction[] Functions {
          get {
              return this.functionsField;
          }
          set {
              this.functionsField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(false)]
      public bool IsActive {
          get {
              return this.isActiveField;
          }
          set {
              this.isActiveField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string PostalCode {
          get {
              return this.postalCodeField;
          }
          set {
              this.postalCodeField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string StartDate {
          get {
              return this.startDateField;
          }
          set {
              this.startDateField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string StateProvince {
          get {
              return this.stateProvinceField;
          }
          set {
              this.stateProvinceField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Title {
          get {
              return this.titleField;
          }
          set {
              this.titleField = value;
          }
      }
  }
}
