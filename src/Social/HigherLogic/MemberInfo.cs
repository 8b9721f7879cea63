using System;
using System.Xml;
using Belvidex.Components.Crm.BusinessObjects.Administration;

namespace Belvidex.Applications.Crm.Api.Social.HigherLogic
{
  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class ChangedMember {
      
      private string memberKeyField;
      
      private System.DateTime lastUpdatedField;
      
      public ChangedMember() {
          this.memberKeyField = "";
          this.lastUpdatedField = new System.DateTime(0);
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
      public System.DateTime LastUpdated {
          get {
              return this.lastUpdatedField;
          }
          set {
              this.lastUpdatedField = value;
          }
      }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class MemberEvent {
      
      private string eventKeyField;
      
      private string eventTitleField;
      
      private System.DateTime registrationDateField;
      
      public MemberEvent() {
          this.eventKeyField = "";
          this.eventTitleField = "";
          this.registrationDateField = new System.DateTime(0);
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
      public string EventTitle {
          get {
              return this.eventTitleField;
          }
          set {
              this.eventTitleField = value;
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
  public class MemberCustomValue {
      
      private string descriptionField;
      
      private string valueField;
      
      public MemberCustomValue() {
          this.descriptionField = "";
          this.valueField = "";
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
      public string Value {
          get {
              return this.valueField;
          }
          set {
              this.valueField = value;
          }
      }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class MemberCustom {
      
      private bool allowFreeFormField;
      
      private string customKeyField;
      
      private string customNameField;
      
      private MemberCustomValue[] valuesField;
      
      public MemberCustom() {
          this.allowFreeFormField = false;
          this.customKeyField = "";
          this.customNameField = "";
      }
      
      /// <remarks/>
      public bool AllowFreeForm {
          get {
              return this.allowFreeFormField;
          }
          set {
              this.allowFreeFormField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string CustomKey {
          get {
              return this.customKeyField;
          }
          set {
              this.customKeyField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string CustomName {
          get {
              return this.customNameField;
          }
          set {
              this.customNameField = value;
          }
      }
      
      /// <remarks/>
      public MemberCustomValue[] Values {
          get {
              return this.valuesField;
          }
          set {
              this.valuesField = value;
          }
      }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class MemberGroup {
      
      private System.DateTime endDateField;
      
      private string groupKeyField;
      
      private string groupNameField;
      
      private string groupTypeField;
      
      private string memberRoleField;
      
      private System.DateTime sinceDateField;
      
      private System.DateTime startDateField;
      
      public MemberGroup() {
          this.endDateField = new System.DateTime(0);
          this.groupKeyField = "";
          this.groupNameField = "";
          this.groupTypeField = "";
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
  public class MemberPhone {
      
      private string phoneNumberField;
      
      private string phoneTypeField;
      
      public MemberPhone() {
          this.phoneNumberField = "";
          this.phoneTypeField = "";
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string PhoneNumber {
          get {
              return this.phoneNumberField;
          }
          set {
              this.phoneNumberField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string PhoneType {
          get {
              return this.phoneTypeField;
          }
          set {
              this.phoneTypeField = value;
          }
      }
  }

  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class MemberAddress {
      
      private string addressKeyField;
      
      private string addressLine1Field;
      
      private string addressLine2Field;
      
      private string addressLine3Field;
      
      private string addressTypeField;
      
      private string cityField;
      
      private string countryField;
      
      private bool isPreferredBillField;
      
      private bool isPreferredListField;
      
      private bool isPreferredMailField;
      
      private MemberPhone[] phonesField;
      
      private string postalCodeField;
      
      private string stateProvinceField;
      
      public MemberAddress() {
          this.addressKeyField = "";
          this.addressLine1Field = "";
          this.addressLine2Field = "";
          this.addressLine3Field = "";
          this.addressTypeField = "";
          this.cityField = "";
          this.countryField = "";
          this.isPreferredBillField = false;
          this.isPreferredListField = false;
          this.isPreferredMailField = false;
          this.postalCodeField = "";
          this.stateProvinceField = "";
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string AddressKey {
          get {
              return this.addressKeyField;
          }
          set {
              this.addressKeyField = value;
          }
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
      public string AddressType {
          get {
              return this.addressTypeField;
          }
          set {
              this.addressTypeField = value;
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
      [System.ComponentModel.DefaultValueAttribute(false)]
      public bool IsPreferredBill {
          get {
              return this.isPreferredBillField;
          }
          set {
              this.isPreferredBillField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(false)]
      public bool IsPreferredList {
          get {
              return this.isPreferredListField;
          }
          set {
              this.isPreferredListField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(false)]
      public bool IsPreferredMail {
          get {
              return this.isPreferredMailField;
          }
          set {
              this.isPreferredMailField = value;
          }
      }
      
      /// <remarks/>
      public MemberPhone[] Phones {
          get {
              return this.phonesField;
          }
          set {
              this.phonesField = value;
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
      public string StateProvince {
          get {
              return this.stateProvinceField;
          }
          set {
              this.stateProvinceField = value;
          }
      }
  }

  /// <remarks/>
  [Serializable]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.7905")]
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://HigherLogic.com/")]
  public class MemberInfo {
      
      private MemberAddress[] addressesField;
      
      private MemberGroup[] communityGroupsField;
      
      private MemberCustom[] customDemographicsField;
      
      private System.DateTime dateOfBirthField;
      
      private string designationField;
      
      private string emailAddressField;
      
      private string ethnicityField;
      
      private MemberEvent[] eventRegistrationsField;
      
      private bool excludeFromDirectoryField;
      
      private string firstNameField;
      
      private string genderField;
      
      private string informalNameField;
      
      private bool isActiveField;
      
      private bool isMemberField;
      
      private bool isOrganizationField;
      
      private string lastNameField;
      
      private string memberIDField;
      
      private string memberKeyField;
      
      private string memberTypeField;
      
      private string middleNameField;
      
      private string organizationNameField;
      
      private string parentMemberKeyField;
      
      private MemberPhone[] phonesField;
      
      private string prefixField;
      
      private MemberGroup[] securityGroupsField;
      
      private string suffixField;
      
      private string titleField;
      
      private string websiteUrlField;
      
      public MemberInfo() {
          this.dateOfBirthField = new System.DateTime(0);
          this.designationField = "";
          this.emailAddressField = "";
          this.ethnicityField = "";
          this.excludeFromDirectoryField = false;
          this.firstNameField = "";
          this.genderField = "";
          this.informalNameField = "";
          this.isActiveField = false;
          this.isMemberField = false;
          this.isOrganizationField = false;
          this.lastNameField = "";
          this.memberIDField = "";
          this.memberKeyField = "";
          this.memberTypeField = "";
          this.middleNameField = "";
          this.organizationNameField = "";
          this.parentMemberKeyField = "";
          this.prefixField = "";
          this.suffixField = "";
          this.titleField = "";
          this.websiteUrlField = "";
      }

      public MemberAddress[] Addresses {
          get {
              return this.addressesField;
          }
          set {
              this.addressesField = value;
          }
      }
      
      /// <remarks/>
      public MemberGroup[] CommunityGroups {
          get {
              return this.communityGroupsField;
          }
          set {
              this.communityGroupsField = value;
          }
      }
      
      /// <remarks/>
      public MemberCustom[] CustomDemographics {
          get {
              return this.customDemographicsField;
          }
          set {
              this.customDemographicsField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01T00:00:00")]
      public System.DateTime DateOfBirth {
          get {
              return this.dateOfBirthField;
          }
          set {
              this.dateOfBirthField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Designation {
          get {
              return this.designationField;
          }
          set {
              this.designationField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string EmailAddress {
          get {
              return this.emailAddressField;
          }
          set {
              this.emailAddressField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Ethnicity {
          get {
              return this.ethnicityField;
          }
          set {
              this.ethnicityField = value;
          }
      }
      
      /// <remarks/>
      public MemberEvent[] EventRegistrations {
          get {
              return this.eventRegistrationsField;
          }
          set {
              this.eventRegistrationsField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(false)]
      public bool ExcludeFromDirectory {
          get {
              return this.excludeFromDirectoryField;
          }
          set {
              this.excludeFromDirectoryField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string FirstName {
          get {
              return this.firstNameField;
          }
          set {
              this.firstNameField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Gender {
          get {
              return this.genderField;
          }
          set {
              this.genderField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string InformalName {
          get {
              return this.informalNameField;
          }
          set {
              this.informalNameField = value;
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
      [System.ComponentModel.DefaultValueAttribute(false)]
      public bool IsMember {
          get {
              return this.isMemberField;
          }
          set {
              this.isMemberField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute(false)]
      public bool IsOrganization {
          get {
              return this.isOrganizationField;
          }
          set {
              this.isOrganizationField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string LastName {
          get {
              return this.lastNameField;
          }
          set {
              this.lastNameField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string MemberID {
          get {
              return this.memberIDField;
          }
          set {
              this.memberIDField = value;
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
      public string MemberType {
          get {
              return this.memberTypeField;
          }
          set {
              this.memberTypeField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string MiddleName {
          get {
              return this.middleNameField;
          }
          set {
              this.middleNameField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string OrganizationName {
          get {
              return this.organizationNameField;
          }
          set {
              this.organizationNameField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string ParentMemberKey {
          get {
              return this.parentMemberKeyField;
          }
          set {
              this.parentMemberKeyField = value;
          }
      }
      
      /// <remarks/>
      public MemberPhone[] Phones {
          get {
              return this.phonesField;
          }
          set {
              this.phonesField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Prefix {
          get {
              return this.prefixField;
          }
          set {
              this.prefixField = value;
          }
      }
      
      /// <remarks/>
      public MemberGroup[] SecurityGroups {
          get {
              return this.securityGroupsField;
          }
          set {
              this.securityGroupsField = value;
          }
      }
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string Suffix {
          get {
              return this.suffixField;
          }
          set {
              this.suffixField = value;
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
      
      /// <remarks/>
      [System.ComponentModel.DefaultValueAttribute("")]
      public string WebsiteUrl {
          get {
              return this.websiteUrlField;
          }
          set {
              this.websiteUrlField = value;
          }
      }
  }
}
