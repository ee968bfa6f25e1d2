-- The tables that AppDbContext maps, and the procedure that GetCustomerList and GetWorkerList call.
-- Run again on an existing database, it leaves the tables and their rows as they are.

CREATE TABLE IF NOT EXISTS tbl_app_setting (
  Id VARCHAR(255) PRIMARY KEY,
  PageName LONGTEXT, Section LONGTEXT, Content LONGTEXT,
  CreatedBy CHAR(36) NOT NULL, CreatedDate DATETIME(6) NOT NULL,
  ModifiedBy CHAR(36), ModifiedDate DATETIME(6)
);

CREATE TABLE IF NOT EXISTS tbl_master_user_type (
  Id INT AUTO_INCREMENT PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS tbl_user (
  Id CHAR(36) PRIMARY KEY,
  UserTypeId INT NOT NULL,
  Email LONGTEXT, FirstName LONGTEXT, LastName LONGTEXT, MiddleName LONGTEXT,
  MobileNumber LONGTEXT, PassWordHash LONGTEXT,
  IsCreatedByAdmin TINYINT(1), IsApproved TINYINT(1) NOT NULL,
  CreatedBy CHAR(36) NOT NULL, CreatedDate DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  ModifiedBy CHAR(36), ModifiedDate DATETIME(6)
);

CREATE TABLE IF NOT EXISTS tbl_user_bank_detail (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserId CHAR(36) NOT NULL,
  BankName LONGTEXT, AccountType LONGTEXT, AccountNumber LONGTEXT, RoutingNumber LONGTEXT,
  SocialSecurityNumber LONGTEXT, StreetAddress LONGTEXT, City LONGTEXT, State LONGTEXT, Zip LONGTEXT,
  CreatedBy CHAR(36) NOT NULL, ModifiedBy CHAR(36), ModifiedDate DATETIME(6)
);

CREATE TABLE IF NOT EXISTS tbl_user_document (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserId CHAR(36) NOT NULL,
  DocumentName LONGTEXT, DocumentPath LONGTEXT, DocumentNumber LONGTEXT, DocumentExpiry DATETIME(6),
  CreatedBy CHAR(36) NOT NULL, CreatedDate DATETIME(6) NOT NULL,
  ModifiedBy CHAR(36), ModifiedDate DATETIME(6)
);

CREATE TABLE IF NOT EXISTS tbl_worker_education (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserId CHAR(36) NOT NULL,
  EducationType LONGTEXT, Name LONGTEXT, Address LONGTEXT, NumberOfYearsCompleted INT, Degree LONGTEXT,
  CreatedBy CHAR(36) NOT NULL, CreatedDate DATETIME(6) NOT NULL,
  ModifiedBy CHAR(36), ModifiedDate DATETIME(6)
);

CREATE TABLE IF NOT EXISTS tbl_worker_profile (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserId CHAR(36) NOT NULL,
  HomePhone LONGTEXT, CellPhoneProvider LONGTEXT, Dob DATETIME(6), EmergencyContact LONGTEXT,
  StreetAddress LONGTEXT, City LONGTEXT, State LONGTEXT, Zip LONGTEXT,
  CreatedBy CHAR(36) NOT NULL, ModifiedBy CHAR(36), ModifiedDate DATETIME(6)
);

CREATE TABLE IF NOT EXISTS tbl_worker_work_history (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserId CHAR(36) NOT NULL,
  FacilityName LONGTEXT, Name LONGTEXT, Address LONGTEXT, Phone LONGTEXT, Position LONGTEXT,
  CreatedBy CHAR(36) NOT NULL, ModifiedBy CHAR(36), ModifiedDate DATETIME(6)
);

CREATE TABLE IF NOT EXISTS tbl_worker_availability (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  WorkerId LONGTEXT, Date DATETIME(6) NOT NULL, TimeSlotId SMALLINT NOT NULL, Comment LONGTEXT,
  IsActive TINYINT(1) NOT NULL,
  CreatedDate DATETIME(6) NOT NULL, CreatedBy LONGTEXT, ModifiedDate DATETIME(6), ModifiedBy LONGTEXT
);

CREATE TABLE IF NOT EXISTS tbl_customer_profile (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserId LONGTEXT, FacilityName LONGTEXT, Address1 LONGTEXT, Address2 LONGTEXT, City LONGTEXT,
  State LONGTEXT, ZipCode LONGTEXT, PhoneNo LONGTEXT, Fax LONGTEXT, Email LONGTEXT, ContactDetails LONGTEXT,
  PrimaryScheduler_Name LONGTEXT, PrimaryScheduler_PhoneNo LONGTEXT, PrimaryScheduler_CellNo LONGTEXT, PrimaryScheduler_Email LONGTEXT,
  SecondaryScheduler_Name LONGTEXT, SecondaryScheduler_PhoneNo LONGTEXT, SecondaryScheduler_CellNo LONGTEXT, SecondaryScheduler_Email LONGTEXT,
  Don_Name LONGTEXT, Don_PhoneNo LONGTEXT, Don_CellNo LONGTEXT, Don_Email LONGTEXT,
  Adon_Name LONGTEXT, Adon_PhoneNo LONGTEXT, Adon_CellNo LONGTEXT, Adon_Email LONGTEXT,
  Administrator_Name LONGTEXT, AssistanceAdmin_Name LONGTEXT,
  Account_Payable LONGTEXT, Account_Payable_ContactName LONGTEXT, Account_Payable_Address1 LONGTEXT, Account_Payable_Address2 LONGTEXT,
  Account_Payable_City LONGTEXT, Account_Payable_State LONGTEXT, Account_Payable_ZipCode LONGTEXT,
  HeadOffice_Name LONGTEXT, HeadOffice_ContactName LONGTEXT, HeadOffice_Address1 LONGTEXT, HeadOffice_Address2 LONGTEXT,
  HeadOffice_City LONGTEXT, HeadOffice_State LONGTEXT, HeadOffice_ZipCode LONGTEXT,
  SecondaryAccount_Name LONGTEXT, SecondaryAccount_ContactName LONGTEXT, SecondaryAccount_Address1 LONGTEXT, SecondaryAccount_Address2 LONGTEXT,
  SecondaryAccount_City LONGTEXT, SecondaryAccount_State LONGTEXT, SecondaryAccount_ZipCode LONGTEXT,
  Comment LONGTEXT, CreatedBy LONGTEXT, CreatedDate DATETIME(6) NOT NULL, ModifiedBy LONGTEXT, ModifiedDate DATETIME(6)
);

CREATE TABLE IF NOT EXISTS tbl_auth_OTP (
  Id INT AUTO_INCREMENT PRIMARY KEY,
  UserID LONGTEXT, PhoneNo LONGTEXT, Email LONGTEXT, OTP LONGTEXT, ExpireAt DATETIME(6) NOT NULL
);

CREATE TABLE IF NOT EXISTS tbl_master_slots (
  Id SMALLINT AUTO_INCREMENT PRIMARY KEY,
  SlotName LONGTEXT, Slot LONGTEXT, SlotStartTime TIME(6) NOT NULL, SlotEndTime TIME(6) NOT NULL,
  CreatedDate DATETIME(6) NOT NULL, CreatedBy LONGTEXT, ModifiedDate DATETIME(6), ModifiedBy LONGTEXT
);

-- The users of one UserTypeId, under the column names of userList; what no table holds is NULL.
CREATE OR REPLACE PROCEDURE GetUserListByUserType(IN typeId INT)
  SELECT CAST(Id AS CHAR) AS userId, FirstName AS firstName, LastName AS lastName, MiddleName AS middleName,
    CONCAT_WS(' ', FirstName, NULLIF(MiddleName, ''), LastName) AS fullName, Email AS email,
    MobileNumber AS mobileNumber, CAST(UserTypeId AS CHAR) AS userType, NULL AS totalRating, NULL AS aboutMe,
    NULL AS onVacationMode, NULL AS onVacationFromDate, NULL AS onVacationToDate, NULL AS onVacationComment
  FROM tbl_user WHERE UserTypeId = typeId;
